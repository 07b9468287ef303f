/*
 * Renders one company button in the filter grid. Its name, icon and alert indicator come from the
 * GunCompanyButtonGridCellData it is given, and a click reports back to the selector stored in
 * that data.
 */
using UnityEngine;
using Singleton;

public class GunCompanyButtonGridCell : GridCellBase
{
	public UISprite spriteCompany;
	public UIButton buttonCompany;
	public GunCompanyGunSlotInfo companyGunSlot;
	public GunCompanyGunAlram companyAlram;

	public GunCompanyButtonGridCellData cellData;

	private uint currentCompanyID;

	protected override void UpdateCellData(object data)
	{
		cellData = data as GunCompanyButtonGridCellData;

		UpdateCompanyCell( );
	}

	public void UpdateCompanyCell()
	{
		name = cellData.masterCompany.Name;
		
		spriteCompany.spriteName = cellData.masterCompany.IconName_RSprite;

		if (cellData.masterCompany == null)
		{
			return;
		}

		companyAlram.UpdateIndicatorGunCompany( cellData.masterCompany.ID );
	}

	/// <summary>
	/// Rebuilds the slot icons from scratch, adding one for each selected gun (two shooter slots,
	/// then the driver slot) that belongs to this company. The driver gun may be null and is
	/// checked first.
	/// </summary>
	private void UpdateEquippedSlot( )
	{
		companyGunSlot.ClearSlot( );

		if (LocalUserData.Instance.selectedShooterGun1.gun_company_master_id == cellData.masterCompany.ID)
		{
			companyGunSlot.AddGunSlot( GunSlot.Slot1 );
		}

		if (LocalUserData.Instance.selectedShooterGun2.gun_company_master_id == cellData.masterCompany.ID)
		{
			companyGunSlot.AddGunSlot( GunSlot.Slot2 );
		}

		if (LocalUserData.Instance.selectedDriverGun != null && LocalUserData.Instance.selectedDriverGun.gun_company_master_id == cellData.masterCompany.ID)
		{
			companyGunSlot.AddGunSlot( GunSlot.SlotDriver );
		}
	}

	public void OnClickCell()
	{
		// Passes itself so the grid can find this cell's index.
		cellData.companySelector.OnObjectSelected( this );
	}

	public void ButtonEnable(bool value)
	{
		buttonCompany.isEnabled = value;
	}
}
