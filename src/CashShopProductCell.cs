using MasterData;
using Singleton;

/// <summary>
/// Grid cell for one gold, gem or wildcard offer: name, description and price. A gem is bought from
/// the store, a wildcard through the gun picker, the others by the product itself.
/// </summary>
public class CashShopProductCell : GridCellBase
{
	public UILabel labelName;
	public UILabel labelDesc;
	public MafiaNewBuyButton buyButton;

	CashShopProductGridCellData _cellData = null;

	protected override void UpdateCellData(object data)
	{
		_cellData = data as CashShopProductGridCellData;

		labelName.text = Localization.Get(_cellData.masterShopProduct.Name);
		labelDesc.text = _cellData.masterShopProduct.LocalDesc;

		MasterShopStoreProduct_Base storeProduct = _cellData.masterShopProduct as MasterShopStoreProduct_Base;
		if (storeProduct != null)
		{
			// The store charges real money, so no balance is checked.
			buyButton.SetSkipEnough(true);
			buyButton.SetForcePriceText(DefsShop.DefsShopClass.GetLocalizedProductPrice(storeProduct.ProductID_TShopProduct_ID, Singleton<StoreManager>.Instance.GetProductInfoByProductName(storeProduct.MasterProduct.ProductName)), false);
		}
		else
		{
			MasterShopProduct_Base product = (MasterShopProduct_Base)_cellData.masterShopProduct;
			buyButton.SetPrice((DefsShop.CURRENCY_TYPE)product.PriceType, product.Price);
		}
		buyButton.callBack = OnBuy;
	}

	public void OnBuy()
	{
		MasterShopStoreProduct_Base storeProduct = _cellData.masterShopProduct as MasterShopStoreProduct_Base;
		MasterShop_GunWildCard wildCard = _cellData.masterShopProduct as MasterShop_GunWildCard;
		if (storeProduct != null)
		{
			Singleton<StoreManager>.Instance.BuyProduct(storeProduct.MasterProduct.ProductName, storeProduct.MasterProduct.ProductID, DefsShopProduct.GetGemProductMasterID(storeProduct.ID), storeProduct._GetItem);
		}
		else if (wildCard != null)
		{
			PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.WILDCARD_GEM, _cellData, guns => wildCard.OnBuy(null)));
		}
		else
		{
			((MasterShopProduct_Base)_cellData.masterShopProduct).OnBuy(null);
		}
	}
}
