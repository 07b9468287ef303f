/// <summary>
/// Cell data of CashShopProductGrid: the product a cell shows.
/// </summary>
public class CashShopProductGridCellData
{
	public MasterData.MasterShopProduct_Base masterShopProduct;

	public CashShopProductGridCellData(MasterData.MasterShopProduct_Base product)
	{
		masterShopProduct = product;
	}
}
