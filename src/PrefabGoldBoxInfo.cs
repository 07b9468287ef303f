/// <summary>
/// PrefabTemplate that instantiates a GoldBoxInfo prefab when first needed.
/// </summary>
public class PrefabGoldBoxInfo : PrefabTemplate<GoldBoxInfo>
{
}
