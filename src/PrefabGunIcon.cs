/// <summary>
/// PrefabTemplate that instantiates a GunIcon prefab when first needed.
/// </summary>
public class PrefabGunIcon : PrefabTemplate<GunIcon>
{
}
