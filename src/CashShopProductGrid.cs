using System.Linq;
using MasterData;

/// <summary>
/// Products of one shop tab, in their Order.
/// </summary>
public class CashShopProductGrid : GridBase
{
	public void UpdateProducts(MasterShopInfo shopInfo, MasterShop_Base[] products)
	{
		ClearChilds();
		AddCells(products.OrderBy(x => x.Order).Select(x => new CashShopProductGridCellData(x)).ToArray());
	}
}
