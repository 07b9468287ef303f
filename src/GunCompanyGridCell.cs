/*
 * Passes each company in the grid to the GunCompany widget for display.
 */
using UnityEngine;

public class GunCompanyGridCell : GridCellBase
{
	public GunCompany gunCompany;

	protected override void UpdateCellData(object data)
	{
		MasterData.MasterGunCompany company = data as MasterData.MasterGunCompany;
		gunCompany.UpdateGunCompany(company);
	}
}
