/// <summary>
/// PrefabTemplate that instantiates a GunAddOnCard prefab when first needed.
/// </summary>
public class PrefabGunAddonCard : PrefabTemplate<GunAddOnCard>
{
}
