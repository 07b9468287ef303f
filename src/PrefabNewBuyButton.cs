/// <summary>
/// PrefabTemplate that instantiates a MafiaNewBuyButton prefab when first needed.
/// </summary>
public class PrefabNewBuyButton : PrefabTemplate<MafiaNewBuyButton>
{
};
