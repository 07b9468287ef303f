/*
 * Shows the three equipped guns and redraws them only on enable or after a successful change. Each
 * Change method stores a slot and opens a gun picker. The first picked gun is sent in an equip
 * request for that slot, and on success update events fire, the UI redraws and a notice appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedyForBattleEquippedGunInfo : EquippedGuns
{
	protected GunSlot	_selectedSlot;

	private void OnEnable()
	{
		_UpdateUI();
	}

	/// <summary>
	/// Subclasses can override this and _OnChangeGun; EquipGunSuccess calls the override.
	/// </summary>
	protected virtual void	_UpdateUI()
	{
		UpdateGuns(LocalUserData.Instance.selectedShooterGun1, LocalUserData.Instance.selectedShooterGun2, LocalUserData.Instance.selectedDriverGun, 
					GunIcon.GunSlotCheckType.None);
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

	protected virtual void	_OnChangeGun()
	{
		GunSelectPopupData	popData = new GunSelectPopupData( GUN_SELECT_POPUP_TYPE.CHANGE_GUN, 
																_selectedSlot,
																OnSelectChangeGun,
																true);
		PopupManager.Open<GunSelectPopup>(popData);
	}

	protected void	OnSelectChangeGun(List<GunSelectInfo> selectList)
	{
		// 유저 데이타 변경
		WAS_EQUIP_GUN	reqEquipGun = new WAS_EQUIP_GUN();
		// The selection must not be empty, and only its first gun is used.
		reqEquipGun.reqData.gun_master_id = selectList[0].gun_master_id;
		reqEquipGun.reqData.gun_position = (uint)_selectedSlot;

		reqEquipGun.resWasDataSuccessFn += delegate (WASPacketBase _packet)
		{
			EquipGunSuccess();
		}; 

		reqEquipGun.Send(true);
	}

	protected void EquipGunSuccess()
	{
		RadioStation.UserDataUpdated();
		RadioStation.GunEquipped();

		_UpdateUI();
		CEO.Instance.ShowLoadingIndicator(false);

		SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_Gun_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
	}
}
