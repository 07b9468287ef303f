/// <summary>
/// Page-grid cell data that carries the car ID for a CarPageGridCell.
/// </summary>
public class CarPageGridCellData : PageGridCellData
{
	public uint CarID;

	public CarPageGridCellData(bool isLocked, uint carID) : base(isLocked)
	{
		CarID = carID;
	}
}
