/*
 * Shows one of three views picked by CompanyButtonType: the equipped guns with the company grid,
 * every owned gun, or one company's guns from the master data. Init stores the type and company
 * and builds the view. While the panel is enabled, gun level-up and equip events rebuild the whole
 * view. Selecting a grid cell opens the gun info popup for that cell's gun.
 */
using DefsInterface;
using UnityEngine;
using System.Linq;

public class GunList : MonoBehaviour, ISelectObject<GunListGridCell>
{
	public GameObject			objectMyEquippedGunAndCompany;
	public GameObject			objectGunList;

	public GunCompany			gunCompany;
	public MyEquippedGunInfo	equippedGun;
	public GunCompanyGrid		gunCompanyGrid;
	public GunListGrid			companyGunList;

	MasterData.MasterGunCompany	_currentCompany;
	int							_currentPage;
	CompanyButtonType			_currentCompanyButtonType;


	void OnEnable()
	{
		RadioStation.OnGunLevelUp += UpdateGunLevelUp;
		RadioStation.OnGunEquipped += UpdateGunList;
	}

	void OnDisable()
	{
		RadioStation.OnGunLevelUp -= UpdateGunLevelUp;
		RadioStation.OnGunEquipped -= UpdateGunList;
	}

	public void Init( CompanyButtonType type, MasterData.MasterGunCompany company )
	{
		_currentCompanyButtonType = type;
		_currentCompany = company;
		_currentPage = 0;

		UpdateGunList();
	}


	/// <summary>
	/// The gun id is ignored; any level-up rebuilds the whole list.
	/// </summary>
	void			UpdateGunLevelUp( uint gunID )
	{
		UpdateGunList();
	}
	void	UpdateGunList()
	{
		if ( _currentCompanyButtonType == CompanyButtonType.MyEquippedGunsAndCompany )
		{
			objectMyEquippedGunAndCompany.SetActive( true );
			objectGunList.SetActive( false );

			gunCompany.gameObject.SetActive( false );

			equippedGun.UpdateMyGuns();

			gunCompanyGrid.UpdateCompanyList();
		}
		else if ( _currentCompanyButtonType == CompanyButtonType.MyAllGuns )
		{
			objectMyEquippedGunAndCompany.SetActive( false );
			objectGunList.SetActive( true );
			gunCompany.gameObject.SetActive( false );

			// One cell per owned gun, with this panel as the selection handler.
			GunListGridCellData[] gridData = LocalUserData.Instance.gun.Select( x => new GunListGridCellData( x, this ) ).ToArray();
			companyGunList.UpdateList( gridData );
		}
		else
		{
			objectMyEquippedGunAndCompany.SetActive( false );
			objectGunList.SetActive( true );
			gunCompany.gameObject.SetActive( true );

			gunCompany.UpdateGunCompany( _currentCompany );

			// Needs the company given to Init; its ID keys the classified master list of that
			// company's guns.
			GunListGridCellData[] gridData = MasterTableClassified.Instance.player_gun_classified[ _currentCompany.ID ].Select( x => new GunListGridCellData( x, this ) ).ToArray();
			companyGunList.UpdateList( gridData );
		}
	}

	public void OnObjectSelected( GunListGridCell selectedCell)
	{
		if ( selectedCell == null )
		{
			return;
		}

		// Uses the master id reported by the cell's icon, which prefers the owned record.
		PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(selectedCell.GetGunIcon().GunMasterID, null));
	}
}
