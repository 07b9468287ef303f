/*
 * Shows a confirmation popup before buying a cash-shop product, offering a single purchase and an
 * optional bulk purchase. OnOpenEnter reads a CashShopBuyConfirmData and fills the labels from its
 * product: name, icon, unit and bulk prices, a category title, the league and the remaining
 * purchase limit. The caller's multiBtn check decides whether the bulk button is shown. Each buy
 * button runs the matching callback from the data and then closes the popup.
 */
using System;
using System.Collections.Generic;
using MafiaDebug;

public class CashShopBuyConfirmPopup : PopupBase
{
	public UISprite productIcon;

	public UILabel title;

	public UILabel productName;

	public UILabel productLeague;

	public UILabel remainLabel;

	public UILabel singleCost;

	public UILabel multiCost;

	public UILabel multiLabel;

	public UnityEngine.GameObject multiBtnObj;

	public UIGrid btnGrid;

	public List<CashProductName> TitleList;

	private CashShopBuyConfirmData TargetData;

	public override void OnOpenEnter(object data, Action callback)
	{
		base.OnOpenEnter(data, callback);
		TargetData = (CashShopBuyConfirmData)data;

		productName.text = Localization.Get(TargetData.productData.Name);
		productIcon.spriteName = TargetData.productData.Icon;
		singleCost.text = TargetData.productData.Price.ToString("N0");
		// The bulk price is the unit price times multiCount, so a price of 100 with multiCount 10
		// shows 1,000 under "N0" grouping.
		multiCost.text = (TargetData.productData.Price * TargetData.multiCount).ToString("N0");
		multiLabel.text = Localization.Format("Family_Shop_BuyPack", TargetData.multiCount);
		// Each non-matching entry hides the title until a match sets and shows it, so the title
		// ends up hidden when nothing matches; with an empty TitleList it is left as it was.
		for (int i = 0; i < TitleList.Count; i++)
		{
			if (TitleList[i].type == TargetData.productData.ProductType)
			{
				title.text = Localization.Get(TitleList[i].LocalId);
				title.gameObject.SetActive(true);
				break;
			}
			title.gameObject.SetActive(false);
		}

		var league = MasterTable.Instance.GetMasterLeagueInfo(TargetData.productLeague);
		if (league != null)
		{
			productLeague.text = league.LocalLeagueName;
			productLeague.gameObject.SetActive(true);
		}
		else
		{
			productLeague.gameObject.SetActive(false);
		}

		var shopLimit = Singleton<LocalUserData>.Instance.GetShopLimit((uint)(int)TargetData.productData.ShopLimitID, TargetData.productData.ID);
		if (shopLimit == null)
		{
			remainLabel.gameObject.SetActive(false);
		}
		else
		{
			// The remaining amount is max_count minus purchase_count, so a limit of 5 with 2
			// bought shows 3.
			remainLabel.text = Localization.Format("Label_Remain_Amount", shopLimit.max_count - shopLimit.purchase_count);
			remainLabel.gameObject.SetActive(true);
		}

		// The grid is repositioned after the bulk button is shown or hidden so that the visible
		// buttons are laid out again.
		multiBtnObj.gameObject.SetActive(TargetData.multiBtn());
		btnGrid.Reposition();
	}

	public void OnSingleClick()
	{
		if (TargetData.singleBuyCallback != null)
			TargetData.singleBuyCallback();
		Close();
	}

	public void OnMultiClick()
	{
		if (TargetData.multiBuyCallback != null)
			TargetData.multiBuyCallback();
		Close();
	}
}

public class CashShopBuyConfirmData
{
	public delegate bool ButtonCheck();

	public MasterData.MasterShopProduct_Base productData;

	public uint multiCount;

	public ButtonCheck multiBtn;

	public uint productLeague;

	public Action singleBuyCallback;

	public Action multiBuyCallback;

	/// <summary>
	/// Only the count, check and callbacks are set here; productData and productLeague must be
	/// assigned before the popup opens, because OnOpenEnter reads both.
	/// </summary>
	public CashShopBuyConfirmData(uint _multiCount, ButtonCheck _multiBtn, Action _singleBuyCallback, Action _multiBuyCallback)
	{
		multiCount = _multiCount;
		multiBtn = _multiBtn;
		multiBuyCallback = _multiBuyCallback;
		singleBuyCallback = _singleBuyCallback;
	}
}
