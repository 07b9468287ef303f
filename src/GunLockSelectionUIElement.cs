/*
 * Drives a lock-mode version of the three-slot gun selection screen. Pivots 0, 1 and 2 stand for
 * slot 1, slot 2 and the driver slot, and slot 1 can arrive already filled by a locked gun. Slots
 * 2 and driver are filled through ChallengeGunSelectPopup, and the popup's choice comes back
 * through the overridden _SelectGunSlot. That override can swap the two ids, then redraws pivots 1
 * and 2 and the status bar from the three inherited selected-id fields.
 */
using MafiaDebug;
using MasterData;
using System.Collections.Generic;

#pragma warning disable 0168, 0219


public class GunLockSelectionUIElement : GunSelectionUIElement
{
	/// <summary>
	/// Runs the base entry (money bar, UpdateUI, next-step callbacks) first. A pivot count other
	/// than three is only logged and does not stop entry.
	/// </summary>
	public override void OnEnter()
	{
        base.OnEnter();

        if ( pivots.Length != 3 )
        {
			MafiaDebug.Debug.LogError("This mode should only have 3 pivots!!!!!!!!!!!");
        }

        return;
    }

	public override void UpdateUI()
	{
		var info = CurrentInfo;
		if ( info == null )
			return;

		// 현재 선택 가능한 총 개수와 피벗 개수가 일치하지 않으면 패스.
		if ( this.pivots.Length > info.gun_pool_client.Length )
		{
			// When the pool is smaller than the pivot array, the pivots are left untouched and
			// only the shuffle button state is refreshed.
			_UpdateDice( info );
			return;
		}

		if ( info.IsAlreadyGunSelection ) // 저장된 값이 있을 경우.
		{
			// A pool gun that matches none of the saved ids is skipped here,
			// because this screen shows only the three slotted guns.
			for ( int i = 0, cnt = info.gun_pool_client.Length; i < cnt; ++i )
			{
				if ( info.gun_id1 == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ 0 ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ 0 ].SetSlot( GunSlot.Slot1 );
					_slot1SelectedGunID = info.gun_id1;
				}
				else if ( info.gun_id2 == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ 1 ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ 1 ].SetSlot( GunSlot.Slot2 );
					_slot2SelectedGunID = info.gun_id2;
				}
				else if ( info.driver_gun_id == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ 2 ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ 2 ].SetSlot( GunSlot.SlotDriver );
					_driverSelectedGunID = info.driver_gun_id;
				}
			}
		}
		else
		{
			// With no saved selection, only a locked slot-1 gun is drawn, and pivots 1 and 2 get
			// just their slot labels here.
			if ( info.lock_gun1 != 0 )
			{
				pivots[ 0 ].UpdateChallengeGun( info.challenge_idx, info.gun_id1, false, true );
				pivots[ 0 ].SetSlot( GunSlot.Slot1 );
				_slot1SelectedGunID = info.gun_id1;
			}

			if ( null != this.pivots[1] )
			{
				this.pivots[ 1 ].SetSlot( GunSlot.Slot2 );
			}
			if ( null != this.pivots[2] )
			{
				this.pivots[ 2 ].SetSlot( GunSlot.SlotDriver );
			}
		}

		_UpdateDice( info );
	}

	public void SelectSlot2()
	{
		// Slot 1's gun is always excluded. The driver gun is excluded only while slot 2 is still
		// empty; once slot 2 holds a gun, picking the driver's gun is allowed because
		// _SelectGunSlot swaps the two.
		var unavailableList = new List<uint>();
		unavailableList.Add( this._slot1SelectedGunID );
		if (this._slot2SelectedGunID == 0)
		{
			if (this._driverSelectedGunID != 0)
			{
				unavailableList.Add(this._driverSelectedGunID);
			}
		}

		PopupManager.Open<ChallengeGunSelectPopup>(new ChallengeGunSelectPopupData( this.CurrentInfo, GunSlot.Slot2, unavailableList, x => this._SelectGunSlot(GunSlot.Slot2, x.gun_id))
													, onClose:null, abtoCtr:true );
	}

	public void SelectDriverGun()
	{
		// Mirrors SelectSlot2: the slot-2 gun is excluded only while the driver slot is still
		// empty.
		var unavailableList = new List<uint>();
		unavailableList.Add( this._slot1SelectedGunID );
		if ( this._driverSelectedGunID == 0 )
		{
			if (this._slot2SelectedGunID != 0)
			{
				unavailableList.Add(this._slot2SelectedGunID);
			}
		}

		PopupManager.Open<ChallengeGunSelectPopup>(new ChallengeGunSelectPopupData(this.CurrentInfo, GunSlot.SlotDriver, unavailableList, x => this._SelectGunSlot(GunSlot.SlotDriver, x.gun_id))
													, onClose: null, abtoCtr: true); ;
	}

	/// <summary>
	/// Choosing the gun held by the other slot swaps them. For example, with slot2=11 and
	/// driver=22, choosing 22 for Slot2 gives driver=11 and slot2=22. Slot1 is not handled here,
	/// and the base version is not called.
	/// </summary>
	protected override void _SelectGunSlot( GunSlot slot, uint challengeGunId )
	{
		var info = CurrentInfo;

		if ( slot == GunSlot.Slot2 )
		{
			if ( challengeGunId == _driverSelectedGunID )
			{
				_driverSelectedGunID = _slot2SelectedGunID;
				_slot2SelectedGunID = challengeGunId;
			}
			else
			{
				_slot2SelectedGunID = challengeGunId;
			}
		}
		else if ( slot == GunSlot.SlotDriver )
		{
			if ( challengeGunId == _slot2SelectedGunID )
			{
				_slot2SelectedGunID = _driverSelectedGunID;
				_driverSelectedGunID = challengeGunId;
			}
			else
			{
				_driverSelectedGunID = challengeGunId;
			}
		}
		
		// Both pivots are redrawn because a swap changes both ids.
		this.pivots[ 1 ].UpdateChallengeGun( info.challenge_idx, _slot2SelectedGunID, false, false );
		this.pivots[ 2 ].UpdateChallengeGun( info.challenge_idx, _driverSelectedGunID, false, false );
		this.pivots[ 2 ].UpdateChallengeGun( info.challenge_idx, _driverSelectedGunID, false, false );

		// Ready only when all three ids are nonzero.
		if ( null != controller )
			controller.UpdateStatusBar( _CheckNextStep() ? StatusBarType.Ready : StatusBarType.Disable );


		return;
	}

	/// <summary>
	/// Indices numbered from 0, so Max_Slot_Count equals 3, the count of the slots before it.
	/// </summary>
	public enum ChallengeGunSlot
	{
		Slot1 = 0,
		Slot2,
		Driver,

		Max_Slot_Count,
	}
}
