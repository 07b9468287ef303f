/*
 * Grid cell for picking a challenge gun. ChallengeGunGridCellData pairs a gun's info with its
 * challenge id. UpdateCellData draws the icon in challenge-equip mode and clears the selection
 * mark, and grid Select events show that mark.
 */
using UnityEngine;

public class ChallengeGunGridCellData
{
	public MasterData.WAS_ChallengeGunInfo gunInfo;
	public uint challengeId;

	public ChallengeGunGridCellData( MasterData.WAS_ChallengeGunInfo info, uint id )
	{
		gunInfo = info;
		challengeId = id;
	}
}

public class ChallengeGunGridCell : GridCellBase
{
	public GunIcon challengeGun;
	public GameObject selectObject;
	
	private ChallengeGunGridCellData _curCellData;
	
	/// <summary>
	/// Returns null until a cell data object has been bound.
	/// </summary>
	public MasterData.WAS_ChallengeGunInfo ChallengeGunInfo
	{
		get
		{
			if( null != _curCellData )
				return _curCellData.gunInfo;
				
			return null;
		}
	}
	
	protected override void UpdateCellData (object data)
	{
		// The bound data must be a ChallengeGunGridCellData; any other type becomes null here, and
		// the next line then dereferences it.
		_curCellData = data as ChallengeGunGridCellData;
		
		challengeGun.UpdateGunIcon( _curCellData.gunInfo, GunIcon.GunSlotCheckType.ChallengeEquip, _curCellData.challengeId);
		selectObject.SetActive(false);
	}

	public override void ProcessGridCellEvent (GridCellEvent gridEvent)
	{
		// Any event other than Select hides the selection mark.
		selectObject.SetActive(GridCellEvent.Select == gridEvent);
	}
}
