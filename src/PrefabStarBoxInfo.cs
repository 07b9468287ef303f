/// <summary>
/// PrefabTemplate that instantiates a StarBoxInfo prefab when first needed.
/// </summary>
public class PrefabStarBoxInfo : PrefabTemplate<StarBoxInfo>
{
}
