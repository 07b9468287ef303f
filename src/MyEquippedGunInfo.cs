/*
 * Shows the player's three equipped guns (two shooter slots and a driver slot) with indicators,
 * and redraws them on user data update events while enabled. Selecting a slot opens its gun info
 * popup and clears the gun's new mark. OnChangeGun opens a picker for the stored slot and sends an
 * equip request for the first picked gun. On success it broadcasts updates and redraws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyEquippedGunInfo : EquippedGuns
{
	public	GunIndicator_List	mainGunIndicator;
	public	GunIndicator_List	subGunIndicator;
	public	GunIndicator_List	driverGunIndicator;

	/// <summary>
	/// The OnSelect handlers set this and UpdateMyGuns resets it to NONE. OnChangeGun sends
	/// whatever slot is stored, so a slot should be selected first.
	/// </summary>
	private	GunSlot	_selectedSlot;

	static System.Action dcu;

	private void OnEnable()
	{
		// This pairs with the removal in OnDisable, so a disabled object gets no UI refresh.
		RadioStation.OnUserDataUpdated += UpdateUI;
	}

	private void OnDisable()
	{
		RadioStation.OnUserDataUpdated -= UpdateUI;
	}

	public void UpdateMyGuns()
	{
		_selectedSlot = GunSlot.NONE;
		UpdateUI();
	}

	private void UpdateUI()
	{
		UpdateGuns(LocalUserData.Instance.selectedShooterGun1, LocalUserData.Instance.selectedShooterGun2, LocalUserData.Instance.selectedDriverGun, 
					GunIcon.GunSlotCheckType.MyEquip);

		mainGunIndicator.UpdateIndicator(LocalUserData.Instance.selectedShooterGun1.gun_master_id);
		subGunIndicator.UpdateIndicator(LocalUserData.Instance.selectedShooterGun2.gun_master_id);
		driverGunIndicator.UpdateIndicator(LocalUserData.Instance.selectedDriverGun.gun_master_id);
	}

	public void OnSelectMainGun()
	{
		_selectedSlot = GunSlot.Slot1;
		OnGunInfo();
	}

	public void OnSelectSubGun()
	{
		_selectedSlot = GunSlot.Slot2;
		OnGunInfo();
	}

	public void OnSelectDriverGun()
	{
		_selectedSlot = GunSlot.SlotDriver;
		OnGunInfo();
	}

	public void OnGunInfo()
	{
		GunIcon	selectedGunIcon = null;
		if(_selectedSlot == GunSlot.Slot1)
		{
			selectedGunIcon = MainGun;
		}
		else if(_selectedSlot == GunSlot.Slot2)
		{
			selectedGunIcon = SubGun;
		}
		else if(_selectedSlot == GunSlot.SlotDriver)
		{
			selectedGunIcon = DriverGun;
		}

		if(selectedGunIcon == null)
			return;

		if (selectedGunIcon.CurrentWASGunInfo != null)
        {
			GunInfoPopupData popData = new GunInfoPopupData(selectedGunIcon.GunMasterID, null);
			PopupManager.Open<GunInfoPopup>(popData);
		}

		// Clears the new mark of the shown gun, using an empty completion callback.
		if (selectedGunIcon.CurrentWASGunInfo != null)
			SLUD.RemoveSavedNewGunData(selectedGunIcon.CurrentWASGunInfo.gun_master_id, () => { });
	}

	public void OnChangeGun()
	{
		GunSelectPopupData	popData = new GunSelectPopupData( GUN_SELECT_POPUP_TYPE.CHANGE_GUN, 
																_selectedSlot, 
																OnSelectChangeGun,
																true);

		PopupManager.Open<GunSelectPopup>(popData);
	}

	private void	OnSelectChangeGun(List<GunSelectInfo> selectList)
	{
		// 유저 데이타 변경
		WAS_EQUIP_GUN	reqEquipGun = new WAS_EQUIP_GUN();
		// Only the first picked gun is used, so the list must hold at least one entry.
		reqEquipGun.reqData.gun_master_id = selectList[0].gun_master_id;
		// The slot enum value is sent as the gun position.
		reqEquipGun.reqData.gun_position = (uint)_selectedSlot;

		reqEquipGun.resWasDataSuccessFn += delegate (WASPacketBase _packet)
		{
			EquipGunSuccess();
		}; 

		reqEquipGun.Send(true);
	}

	public void EquipGunSuccess()
	{
		RadioStation.UserDataUpdated();
		RadioStation.GunEquipped();

		UpdateUI();

		CEO.Instance.ShowLoadingIndicator(false);

		SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_Gun_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
	}
}
