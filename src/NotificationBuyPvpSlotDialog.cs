/*
 * Wires a buy button so that a purchase or its end closes the dialog, and shows a gem price taken
 * from the global PvP box slot cost.
 */
using UnityEngine;
using DefsShop;

public class NotificationBuyPvpSlotDialog : NotificationBaseDialog
{
    public PrefabNewBuyButton prefabNewBuyButton;

	public override void UpdateDialog(NotificationData data)
	{
        prefabNewBuyButton.Instance.callBack = OnBuySlot;
        prefabNewBuyButton.Instance.callBackEnd = CloseDialog;

        prefabNewBuyButton.Instance.SetPrice(CURRENCY_TYPE.PRICE_TYPE_GEM, Singleton.Singleton<GlobalValue>.Instance.league_pvp_pay_box_slot_cost);
	}

    void OnBuySlot()
    {
        CloseDialog();
    }
}
