using System.Collections.Generic;
using System.Linq;
using MasterData;

/// <summary>
/// One tab per shop row, in the rows' Order. Opening a shop disables its tab button and shows its
/// page; the page selector's children follow the CASH_SHOP_TYPE order.
/// </summary>
public class CashShopTabGrid : GridBase
{
	public ObjectSelector pageSelector;

	List<MasterShopInfo> _shopInfos = new List<MasterShopInfo>();

	public void InitShopTab()
	{
		_shopInfos = MasterTable.Instance.master_shop.OrderBy(x => x.Order).ToList();

		ClearChilds();
		AddCells(_shopInfos);
	}

	/// <summary>
	/// A type with no shop row opens the first tab.
	/// </summary>
	public void OpenShop(DefsShop.CASH_SHOP_TYPE type)
	{
		if (_shopInfos.Count == 0)
			return;

		MasterShopInfo shopInfo = _shopInfos.Find(x => x.ShopType == type);
		if (shopInfo == null)
			shopInfo = _shopInfos[0];

		for (int i = 0; i < cellList.Count && i < _shopInfos.Count; ++i)
		{
			UIButton button = cellList[i].GetComponentInChildren<UIButton>();
			if (button != null)
				button.isEnabled = _shopInfos[i] != shopInfo;
		}

		CashShopPage_Base page = pageSelector.Select<CashShopPage_Base>((int)shopInfo.ShopType);
		if (page != null)
			page.UpdatePage(shopInfo);
	}

	/// <summary>
	/// A tab cell reports its click as a Select event.
	/// </summary>
	public override void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
	{
		if (gridEvent != GridBaseEvent.Select)
			return;

		int index = cellList.IndexOf(cell);
		if (0 <= index && index < _shopInfos.Count)
			OpenShop(_shopInfos[index].ShopType);
	}
}
