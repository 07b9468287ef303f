/// <summary>
/// PrefabTemplate that instantiates a CharacterAccessoryCard prefab when first needed.
/// </summary>
public class PrefabAccessoryCard : PrefabTemplate<CharacterAccessoryCard>
{
}
