/*
 * Fills a product grid with the master products named by the shop's ShopObjectName and shows the
 * no-product message when the list is empty; a null list only clears the grid.
 */
using UnityEngine;
using DefsShop;
using MasterData;

public class CashShopPage_Default : CashShopPage_Base
{
	public CashShopProductGrid productGrid;

	public override void UpdatePage(MasterShopInfo shopInfo)
	{
		MasterShop_Base[] products = MasterTable.Instance.GetShopProductsBase(shopInfo.ShopObjectName);
		if (products == null)
		{
			productGrid.ClearChilds();
			return;
		}

		productGrid.UpdateProducts(shopInfo, products);

		noProduct.SetShopDesc(Localization.Get(shopInfo.Description));
		noProduct.ShowDefaultNoProduct(products.Length == 0, shopInfo.NoProductDesc);
	}
}
