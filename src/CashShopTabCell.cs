/// <summary>
/// One cash shop tab: shows the shop row's tab name and reports its click to the grid.
/// </summary>
public class CashShopTabCell : GridCellBase
{
	public UILabel labelTabName;

	protected override void UpdateCellData(object data)
	{
		labelTabName.text = Localization.Get(((MasterData.MasterShopInfo)data).TabName);
	}

	public void OnClickTab()
	{
		grid.ProcessGridBaseEvent(this, GridBaseEvent.Select);
	}
}
