/// <summary>
/// Holds a gun grade and a count for one BoxGuaranteeCell row.
/// </summary>
public class BoxGuaranteeCellData
{
	public GunGrade gunGrade = GunGrade.Common;
	public uint count = 0;

	public BoxGuaranteeCellData(GunGrade grade, uint cnt)
	{
		gunGrade = grade;
		count = cnt;
	}
}
