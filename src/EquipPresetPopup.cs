/*
 * Shows the user's two shooter guns and the driver gun, and lets each slot be changed. A Change
 * method records the slot and opens the gun select popup with OnSelectChangeGun as its callback.
 * That callback sends an equip request for the first selected gun to the recorded slot. On success
 * it broadcasts user data and equip updates and redraws the three icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Singleton;

public class EquipPresetPopup : PopupBase
{
	public PrefabGunIcon prefabGun1;
	public PrefabGunIcon prefabGun2;
	public PrefabGunIcon prefabGunDriver;

	public UIButton buttonSelect;

	private GunSlot _selectedSlot;

	public override void OnOpenEnter( object data, Action callback )
	{
		base.OnOpenEnter( data, callback );

		// The select button starts disabled, and nothing in this class enables it.
		buttonSelect.isEnabled = false;

		_UpdateGun();
	}

	private void _UpdateGun()
	{
		prefabGun1.Instance.UpdateGunIcon( Singleton<LocalUserData>.Instance.selectedShooterGun1, GunIcon.GunSlotCheckType.None, 0, null );
		prefabGun2.Instance.UpdateGunIcon( Singleton<LocalUserData>.Instance.selectedShooterGun2, GunIcon.GunSlotCheckType.None, 0, null );
		prefabGunDriver.Instance.UpdateGunIcon( Singleton<LocalUserData>.Instance.selectedDriverGun, GunIcon.GunSlotCheckType.None, 0, null );
	}

	public void ChangeMainGun()
	{
		_selectedSlot = GunSlot.Slot1;

		_OnChangeGun();
	}

	public void ChangeSubGun()
	{
		_selectedSlot = GunSlot.Slot2;

		_OnChangeGun();
	}

	public void ChangeDriverGun()
	{
		_selectedSlot = GunSlot.SlotDriver;

		_OnChangeGun();
	}

	protected virtual void _OnChangeGun()
	{
		PopupManager.Open< GunSelectPopup >( new GunSelectPopupData( GUN_SELECT_POPUP_TYPE.CHANGE_GUN, _selectedSlot, OnSelectChangeGun ) );
	}

	protected void OnSelectChangeGun( List< GunSelectInfo > selectList )
	{
		WAS_EQUIP_GUN packet	= new WAS_EQUIP_GUN();

		packet.reqData.gun_master_id		= selectList[0].gun_master_id;
		// The slot enum's numeric value is sent as the gun position.
		packet.reqData.gun_position			= ( uint )_selectedSlot;

		// _selectedSlot is read when the packet is built, so a later slot change does not alter
		// this request; the callback only redraws.
		packet.resWasDataSuccessFn	+=
		delegate( WASPacketBase _packet )
		{
			RadioStation.UserDataUpdated();
			RadioStation.GunEquipped();
			_UpdateGun();
		};

		packet.Send( true );
	}
}
