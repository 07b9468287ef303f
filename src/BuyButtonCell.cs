using UnityEngine;

/// <summary>
/// Cell for one shop buy button. The currency type is set in the Inspector, and data must be a
/// BuyButtonCellData.
/// </summary>
public class BuyButtonCell : GridCellBase
{
    public MafiaNewBuyButton buyButton;
    public DefsShop.CURRENCY_TYPE type;
    protected override void UpdateCellData(object data)
    {
        // The `as` cast gives null for other types, and the next uses would then throw.
        BuyButtonCellData myData = data as BuyButtonCellData;
        switch (type)
        {
            // Only family-point prices check the balance. Any other currency is always enabled.
            case DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP:
                buyButton.IsEnabled = LocalUserData.Instance.IsEnoughFP(myData.price);
                buyButton.SetFamilyPoint(myData.price);
                break;
            default:
                buyButton.IsEnabled = true;
                break;
        }
        
        switch(myData.productType)
        {
            case DefsReward.RewardType.GOLD:
                buyButton.labelDesc.text = Localization.Format("Family_Shop_BuyGold", myData.count);
                break;
            case DefsReward.RewardType.DM:
                buyButton.labelDesc.text = Localization.Format("Family_Shop_BuyDM", myData.count);
                break;
            default:
                // Packs of more than one use the count text, and a single item uses the "buy one"
                // text.
                if(1 < myData.count)
                    buyButton.labelDesc.text = Localization.Format("Family_Shop_BuyPack", myData.count);
                else
                    buyButton.labelDesc.text = Localization.Get("Family_Shop_BuyOne");
                break;
        }
        // The callback is overwritten on every refresh, so a recycled cell never runs the previous
        // item's purchase.
        buyButton.callBack = myData.buyCallback;
    }
}
