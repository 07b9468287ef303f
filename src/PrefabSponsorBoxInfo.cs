/// <summary>
/// PrefabTemplate that instantiates a SponsorBoxInfo prefab when first needed.
/// </summary>
public class PrefabSponsorBoxInfo : PrefabTemplate<SponsorBoxInfo>
{
}
