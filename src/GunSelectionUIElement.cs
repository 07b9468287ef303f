/*
 * Lets the player pick three guns, for slot 1, slot 2 and the driver slot, from the challenge's
 * client gun pool, with one pivot per pool gun. The picks live in three protected id fields where
 * 0 means empty. Clicking a pivot fills the first empty slot in order or clears its own slot, and
 * the status bar turns Ready once all three are set. The shuffle button sends the current picks
 * and, on success, re-deals the unpicked pool guns onto the remaining pivots. The next step sends
 * an equip request and advances the controller only on success.
 */
using MafiaDebug;
using MasterData;
using System.Linq;
using System.Collections.Generic;
using System;

#pragma warning disable 0168, 0219


public class GunSelectionUIElement : ChallengeModeUIElement
{
	/// <summary>
	/// In this class pivot i shows pool gun i; the unsaved path also uses indices 0, 1 and 2 for
	/// locked slot 1, slot 2 and driver guns.
	/// </summary>
	public ChallengeGunPivot[] pivots;
	public GrayScaleButton suffleButton;
	public UILabel availableShuffleCount;

	/// <summary>
	/// 0 means the slot is empty; _CheckNextStep and _GetAvailableSlot rely on this, and all three
	/// ids are sent in the refresh and equip packets.
	/// </summary>
	protected uint _slot1SelectedGunID;
	protected uint _slot2SelectedGunID;
	protected uint _driverSelectedGunID;

	// ------------------------------------------------------------------------------------------------
	public override void Init( uint index )
	{
		// Only stores the index that both packets send.
		this._challengeIndex = index;

		return;
	}

	public override void OnEnter()
	{
		PopupManager.UpdateData<MoneyBarPopup>( new MoneyBarPopupData( MoneyBarType.Back, null ), null );

		UpdateUI();

		if ( null != controller )
		{
			// Registers _OnNextStep and _ShowDisableInfo with the controller, then sets the status
			// bar from whether all three slots are filled.
			controller.SetNextStepCallback( new EventDelegate( this._OnNextStep ), new EventDelegate( this._ShowDisableInfo ) );
			controller.UpdateStatusBar( _CheckNextStep() ? StatusBarType.Ready : StatusBarType.Disable );
		}

		return;
	}

	public override void UpdateUI()
	{
		var info = CurrentInfo;
		if ( info == null )
			return;

		// 현재 선택 가능한 총 개수와 피벗 개수가 일치하지 않으면 패스.
		if(this.pivots.Length != info.gun_pool_client.Length )
		{
			// Returns before _UpdateDice, so a mismatch also leaves the shuffle button and count
			// unchanged.
			MafiaDebug.Debug.LogError("Not matched challenge gun with pivot count!!");
			return;
		}

		if ( info.IsAlreadyGunSelection ) // 저장된 값이 있을 경우.
		{
			// Matching pool guns get their slot tag and refill the fields. Every other gun is
			// drawn with the third argument true and no slot.
			for ( int i = 0, cnt = info.gun_pool_client.Length; i < cnt; ++i )
			{
				if ( info.gun_id1 == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ i ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ i ].SetSlot( GunSlot.Slot1 );
					_slot1SelectedGunID = info.gun_id1;
				}
				else if ( info.gun_id2 == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ i ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ i ].SetSlot( GunSlot.Slot2 );
					_slot2SelectedGunID = info.gun_id2;
				}
				else if ( info.driver_gun_id == info.gun_pool_client[ i ].gun_id )
				{
					pivots[ i ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, false, false );
					pivots[ i ].SetSlot( GunSlot.SlotDriver );
					_driverSelectedGunID = info.driver_gun_id;
				}
				else
				{
					pivots[ i ].UpdateChallengeGun( info.challenge_idx, info.gun_pool_client[ i ].gun_id, true, false );
					pivots[ i ].SetSlot( GunSlot.NONE );
				}
			}
		}
		else
		{
			// Only the first nonzero lock flag, checked in the order gun1, gun2, driver, is
			// applied. Its gun is removed from the copy so it is not dealt a second time.
			var availableGunList = new List<WAS_ChallengeGunInfo>(info.gun_pool_client);
			if (info.lock_gun1 != 0)
			{
				pivots[0].UpdateChallengeGun(info.challenge_idx, info.gun_id1, false, true);
				pivots[0].SetSlot(GunSlot.Slot1);
				_slot1SelectedGunID = info.gun_id1;

				availableGunList.RemoveAll(x => x.gun_id == info.gun_id1);
			}
			else if (info.lock_gun2 != 0)
			{
				pivots[1].UpdateChallengeGun(info.challenge_idx, info.gun_id2, false, true);
				pivots[1].SetSlot(GunSlot.Slot2);
				_slot2SelectedGunID = info.gun_id2;

				availableGunList.RemoveAll(x => x.gun_id == info.gun_id2);
			}
			else if (info.lock_driver_gun != 0)
			{
				pivots[2].UpdateChallengeGun(info.challenge_idx, info.driver_gun_id, false, true);
				pivots[2].SetSlot(GunSlot.SlotDriver);
				_driverSelectedGunID = info.driver_gun_id;

				availableGunList.RemoveAll(x => x.gun_id == info.driver_gun_id);
			}

			// The remaining guns are dealt in pool order to pivots not reporting Locked. For
			// example, if pivot 1 is Locked and the list is A,C, pivot 0 gets A and pivot 2 gets
			// C.
			int availableIndex = 0;
			for(int i = 0, cnt = this.pivots.Length; i < cnt; ++i)
			{
				if (this.pivots[i].Locked)
					continue;

				if (availableIndex < availableGunList.Count)
				{
					pivots[i].UpdateChallengeGun(info.challenge_idx, availableGunList[availableIndex++].gun_id, false, false);
					pivots[i].SetSlot(GunSlot.NONE);
				}
			}
		}

		_UpdateDice( info );
	}

	// ------------------------------------------------------------------------------------------------
	public void OnRefreshGuns()
	{
		if (null == this.suffleButton)
			return;

		// Stays disabled until a reply comes back. Errors re-enable it, and on success RefreshGuns
		// ends in _UpdateDice, which sets it again.
		this.suffleButton.isEnabled = false; // 셔플 봉쇄

		WAS_EREFRESH_CHALLENGE_GUN packet = new WAS_EREFRESH_CHALLENGE_GUN();
		packet.reqData.challenge_idx = _challengeIndex;
		packet.reqData.gun_id1 = _slot1SelectedGunID;
		packet.reqData.gun_id2 = _slot2SelectedGunID;
		packet.reqData.driver_gun_id = _driverSelectedGunID;
		packet.resWasDataSuccessFn += ( _packet ) =>
		{
			RefreshGuns();
		};

		packet.resNetErrorFn += ( _packet ) =>
		{
			this.suffleButton.isEnabled = true; // 활성화
		};

		packet.resWasDataErrorFn += ( _error ) =>
		{
			this.suffleButton.isEnabled = true; // 활성화
		};

		packet.Send(true);
	}

	public void RefreshGuns()
	{
		var info = CurrentInfo;
		if ( info != null )
		{
			// 현재 선택 가능한 총 개수와 피벗 개수가 일치하지 않으면 패스.
			if ( this.pivots.Length != info.gun_pool_client.Length )
			{
				MafiaDebug.Debug.LogError( "Not matched challenge gun with pivot count!!" );
				return;
			}

			float interval = 0.0f;

			// Pivots showing a selected id keep their gun. An empty slot's id is 0, so a pivot
			// whose ChallengeGunID is 0 is also removed.
			var pivotList = new List<ChallengeGunPivot>( this.pivots );
			pivotList.RemoveAll( x => x.ChallengeGunID == this._slot1SelectedGunID );
			pivotList.RemoveAll( x => x.ChallengeGunID == this._slot2SelectedGunID );
			pivotList.RemoveAll( x => x.ChallengeGunID == this._driverSelectedGunID );

			// Unpicked guns are paired by index with the remaining pivots, up to the shorter
			// count, and each starts 0.1 later than the last: 0, 0.1, 0.2.
			var candidateGuns = info.gun_pool_client.Where( x => !( x.gun_id == this._slot1SelectedGunID || x.gun_id == this._slot2SelectedGunID || x.gun_id == this._driverSelectedGunID ) ).ToArray();
			for ( var i = 0; i < candidateGuns.Length && i < pivotList.Count; ++i )
			{
				pivotList[ i ].Shuffle( info.challenge_idx, candidateGuns[ i ].gun_id, interval );
				pivotList[ i ].SetSlot( GunSlot.NONE );

				interval += 0.1f;
			}
		}

		// Also runs when info is null; _UpdateDice then returns at once.
		_UpdateDice( info );

		return;
	}

	// ------------------------------------------------------------------------------------------------
	public virtual void SelectGun(ChallengeGunPivot selected )
	{
		// Disabled pivots ignore clicks.
		if ( selected.Disabled )
			return;

		GunSlot selectedSlot = selected.GetSelectedSlot;
		if (selectedSlot == GunSlot.NONE)
		{
			// NONE from _GetAvailableSlot means all three slots are full, so the click does
			// nothing.
			var availableSlot = _GetAvailableSlot();
			if (availableSlot != GunSlot.NONE)
			{
				this._SelectGunSlot(availableSlot, selected.ChallengeGunID);

				selected.SetSlot(availableSlot);
			}
		}
		else
		{
			_ResetGunSlot(selectedSlot);

			selected.SetSlot(GunSlot.NONE);
		}

		// The shuffle button depends on whether all slots are full, so it is refreshed after every
		// change.
		this._UpdateDice(CurrentInfo);

		if ( null != controller )
			controller.UpdateStatusBar( _CheckNextStep() ? StatusBarType.Ready : StatusBarType.Disable );


		return;
	}

	// ------------------------------------------------------------------------------------------------
	protected virtual void _OnNextStep()
	{
		if ( _CheckNextStep() )
		{
			// Sent only when all three slots are set. There is no error handler, so a failure
			// leaves the screen as it is.
			WAS_EQUIP_GUS packet = new WAS_EQUIP_GUS();
			packet.reqData.challenge_idx = _challengeIndex;
			packet.reqData.gun_id1 = _slot1SelectedGunID;
			packet.reqData.gun_id2 = _slot2SelectedGunID;
			packet.reqData.driver_gun_id = _driverSelectedGunID;
			packet.resWasDataSuccessFn += ( _packet ) =>
			{
				if ( null != this.controller )
				{
					this.controller.OnNextStep();
				}
			};
			packet.Send(true);
		}

		return;
	}

	protected void _ShowDisableInfo()
	{
		SimpleInfoPopup.ShowSimpleInfo(Localization.Get("CODE_CHALLENGE_EMPTY_SLOT"), SimpleInfoPopupData.SimpleInfoType.Warning);
	}

	protected virtual bool _CheckNextStep()
	{
		return (this._slot1SelectedGunID != 0) && (this._slot2SelectedGunID != 0) && (this._driverSelectedGunID != 0);
	}

	protected virtual void _SelectGunSlot( GunSlot slot, uint gunID )
	{
		switch(slot)
		{
			case GunSlot.Slot1:
				this._slot1SelectedGunID = gunID;
				break;
			case GunSlot.Slot2:
				this._slot2SelectedGunID = gunID;
				break;
			case GunSlot.SlotDriver:
				this._driverSelectedGunID = gunID;
				break;
		}

		return;
	}
	protected virtual void _ResetGunSlot( GunSlot slot )
	{
		switch ( slot )
		{
			case GunSlot.Slot1:
				this._slot1SelectedGunID = 0;
				break;
			case GunSlot.Slot2:
				this._slot2SelectedGunID = 0;
				break;
			case GunSlot.SlotDriver:
				this._driverSelectedGunID = 0;
				break;
		}

		return;
	}

	/// <summary>
	/// Checked in slot order; for example, slot1=5, slot2=0 and driver=0 returns Slot2.
	/// </summary>
	protected virtual GunSlot _GetAvailableSlot()
	{
		if (this._slot1SelectedGunID == 0)
		{
			return GunSlot.Slot1;
		}
		if (this._slot2SelectedGunID == 0)
		{
			return GunSlot.Slot2;
		}
		if (this._driverSelectedGunID == 0)
		{
			return GunSlot.SlotDriver;
		}

		return GunSlot.NONE;
	}

	protected void _UpdateDice(MasterData.WASObject_ChellengeInfo info)
	{
		if ( null == this.suffleButton || null == info )
			return;

		if ( null != this.availableShuffleCount )
		{
			// N0 prints the count with group separators and no decimals.
			this.availableShuffleCount.text = info.dice.ToString( "N0" );
		}

		if (info.dice > 0)
		{
			// With dice left, shuffling is blocked only when there are at most three pivots and
			// all three slots are filled. A disabled click then shows the no-slot message.
			if (pivots.Length <= 3 && _CheckNextStep())
			{
				this.suffleButton.isEnabled = false;
				this.suffleButton.onDisableClick.Clear();
				this.suffleButton.onDisableClick.Add(
					new EventDelegate(()=> 
					{ SimpleInfoPopup.ShowSimpleInfo(
						Localization.Get("Msg_Challenge_No_Suffle_Slot"), 
						SimpleInfoPopupData.SimpleInfoType.Warning); 
					}));
			}
			else
			{
				this.suffleButton.isEnabled = true;
			}
		}
		else
		{
			// With no dice, the button is disabled and a click shows the no-chance message.
			this.suffleButton.isEnabled = false;
			this.suffleButton.onDisableClick.Clear();
			this.suffleButton.onDisableClick.Add(
				new EventDelegate(() =>
				{
					SimpleInfoPopup.ShowSimpleInfo(
						Localization.Get("Msg_Challenge_No_Suffle_Chance"),
						SimpleInfoPopupData.SimpleInfoType.Warning);
				}));
		}
	}
}
