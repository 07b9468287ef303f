/*
 * Opens the cash shop on the tab given by the open data. On opening it sets the shop money bar and
 * registers a back-button handler that returns to the previous zone. It also builds the tabs. The
 * tab is selected once opening ends, and again whenever new data arrives while the popup is open.
 */
using System;

#region MafiaDebug
using MafiaDebug;
#endregion

public class CashShopPopup : PopupBase
{
	public CashShopTabGrid tabGrid;

	DefsShop.CASH_SHOP_TYPE _cashShopType;
	MoneyBarType _lastMoneyBarType;
	bool _isOpened = false;

	public CashShopPopup()
		: base()
	{
	}

	void CloseCallBackButton()
	{
		Singleton<mfSceneManager>.Instance.ChangeGameZone(_prevZone);
	}

	public override void OnOpenEnter(object data, Action callback = null)
	{
		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.JobListScene, Localization.Get("LABEL_SHOP")));
		RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, new RadioStation.DefaultVoid(CloseCallBackButton)));

		// The open data must be a CASH_SHOP_TYPE; it is stored here and applied in OnOpenEnd,
		// after the tabs exist.
		_cashShopType = (DefsShop.CASH_SHOP_TYPE)data;
		tabGrid.InitShopTab();
		base.OnOpenEnter(data, callback);
	}

	public override void OnUpdateData(object data)
	{
		_cashShopType = (DefsShop.CASH_SHOP_TYPE)data;
		SelectTab(_cashShopType);
	}

	public override void OnOpenEnd()
	{
		SelectTab(_cashShopType);
	}

	void SelectTab(DefsShop.CASH_SHOP_TYPE type)
	{
		tabGrid.OpenShop(type);
	}
}
