/// <summary>
/// PrefabTemplate that instantiates a BoxGuarantee prefab when first needed.
/// </summary>
public class PrefabBoxGuarantee : PrefabTemplate<BoxGuarantee>
{
}
