/*
 * Builds one button cell per gun company and drives a GunList filter from whichever button is
 * pressed. Awake creates the cells once and skips the DefsGun.TempCompanyAllGun entry. It keeps
 * companyCellList parallel to the base cellList, so one index reaches both. Each time the grid is
 * enabled, it resets to the equipped-guns view and subscribes to RadioStation gun events, which
 * refresh every cell until it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Filter mode passed to GunList.Init; each company cell carries MyGuns.
/// </summary>
public enum CompanyButtonType
{
	MyEquippedGunsAndCompany,
	MyAllGuns,
	MyGuns
}

public class GunCompanyButtonGrid : GridBase, DefsInterface.ISelectObject<GridCellBase>
{
	public GunList gunList;

	public UIButton buttonMyEquippedGun;
	public UIButton buttonAllGun;

	List<GunCompanyButtonGridCell> companyCellList = new List<GunCompanyButtonGridCell>( );

	List<GunCompanyButtonGridCellData> listTempCompany = new List<GunCompanyButtonGridCellData>( );

	void Awake( )
	{
		listTempCompany.Clear( );
		companyCellList.Clear( );

		foreach (var data in MasterTable.Instance.master_gun_company)
		{
			if (data.ID != DefsGun.TempCompanyAllGun)
			{
				GunCompanyButtonGridCellData tempCompanyData = new GunCompanyButtonGridCellData( CompanyButtonType.MyGuns, this, data );
				listTempCompany.Add( tempCompanyData );
			}
		}

		AddCells( listTempCompany );

		for (int i = 0; i < cellList.Count; ++i)
		{
			companyCellList.Add( cellList[i] as GunCompanyButtonGridCell );
		}
	}

	void OnEnable( )
	{
		OnSelectMyEquippedGuns( );

		UpdateCompanyCell( );

		RadioStation.OnGunLevelUp += UpdateGunLevelUp;
		RadioStation.OnGunEquipped += UpdateCompanyCell;
	}

	void OnDisable( )
	{
		RadioStation.OnGunLevelUp -= UpdateGunLevelUp;
		RadioStation.OnGunEquipped -= UpdateCompanyCell;
	}

	public void OnSelectMyEquippedGuns( )
	{
		// A disabled top button marks the active filter. Every company button is re-enabled
		// because no company is chosen.
		gunList.Init( CompanyButtonType.MyEquippedGunsAndCompany, null );
		buttonMyEquippedGun.isEnabled = false;
		buttonAllGun.isEnabled = true;

		for (int i = 0; i < companyCellList.Count; i++)
		{
			companyCellList[i].ButtonEnable( true );
		}
	}

	public void OnSelectMyAllGuns( )
	{
		gunList.Init( CompanyButtonType.MyAllGuns, null );
		buttonMyEquippedGun.isEnabled = true;
		buttonAllGun.isEnabled = false;

		for (int i = 0; i < companyCellList.Count; i++)
		{
			companyCellList[i].ButtonEnable( true );
		}
	}

	/// <summary>
	/// Disables only the pressed company button and re-enables the others and both top buttons. It
	/// then reloads GunList with that cell's mode and company. Index i is used in both lists, which
	/// relies on them sharing order.
	/// </summary>
	public void OnObjectSelected(GridCellBase cell)
	{
		for (int i = 0; i < cellList.Count; i++)
		{
			if (cellList[i] == cell)
			{
				buttonMyEquippedGun.isEnabled = true;
				buttonAllGun.isEnabled = true;

				companyCellList[i].ButtonEnable( false );
				gunList.Init( companyCellList[i].cellData.companyButtonType, companyCellList[i].cellData.masterCompany );
			}
			else
			{
				companyCellList[i].ButtonEnable( true );
			}
		}
	}

	/// <summary>
	/// A level-up refreshes all cells; the gun ID is not used.
	/// </summary>
	public void UpdateGunLevelUp(uint gunID)
	{
		UpdateCompanyCell( );
	}

	public void UpdateCompanyCell()
	{
		for (int i = 0; i < companyCellList.Count; i++)
		{
			companyCellList[i].UpdateCompanyCell( );
		}
	}
}
