/// <summary>
/// PrefabTemplate that instantiates a RewardCard prefab when first needed.
/// </summary>
public class PrefabRewardCard : PrefabTemplate<RewardCard>
{
}
