/*
 * Lists every gun company except the DefsGun.TempCompanyAllGun entry, and labels how many guns the
 * user holds against the total in the classified gun table.
 */
using System.Linq;
using UnityEngine;
using Singleton;

public class GunCompanyGrid : GridBase
{
	public UILabel labelGunCount;

	public void UpdateCompanyList()
	{
		// 전체 총기 보유 숫자
		int allGunCount = 0;

		// The total is the sum of gun counts across every group in player_gun_classified.
		foreach (var companyTable in MasterTableClassified.Instance.player_gun_classified)
		{
			allGunCount += companyTable.Value.Count;
		}

		labelGunCount.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", LocalUserData.Instance.gun.Length, allGunCount );

		// 전체 보기만 제거 하면됨
		UpdateCells( MasterTable.Instance.master_gun_company.Where( x => x.ID != DefsGun.TempCompanyAllGun ).ToArray( ) );

		ResetPosition( );
	}
}
