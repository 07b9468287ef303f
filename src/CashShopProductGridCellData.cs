/// <summary>
/// Cell data of CashShopProductGrid: the product a cell shows.
/// </summary>
public class CashShopProductGridCellData
{
	public MasterData.MasterShop_Base masterShopProduct;

	public CashShopProductGridCellData(MasterData.MasterShop_Base product)
	{
		masterShopProduct = product;
	}
}
