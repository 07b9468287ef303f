/*
 * Plain bundle handed to each company button cell: the filter mode, the company, and the object
 * notified when the cell is clicked.
 */
using DefsInterface;

public class GunCompanyButtonGridCellData
{
	public ISelectObject<GridCellBase> companySelector;
	public MasterData.MasterGunCompany masterCompany;

	public CompanyButtonType companyButtonType;

	public GunCompanyButtonGridCellData(CompanyButtonType type, ISelectObject<GridCellBase> selector, MasterData.MasterGunCompany company)
	{
		companySelector = selector;
		masterCompany = company;
		companyButtonType = type;
	}
}
