/// <summary>
/// PrefabTemplate that instantiates a GachaBoxMaker prefab when first needed.
/// </summary>
public class PrefabGachaBoxMaker : PrefabTemplate<GachaBoxMaker>
{
}
