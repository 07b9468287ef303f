/*
 * Shows the three add-on slots of one gun and routes slot taps. SetEquippedAddOn(uint) records the
 * gun ID and redraws each slot, locked or filled, from LocalUserData. While enabled, a
 * RadioStation update for that same ID triggers another redraw. With select mode on, a tap moves a
 * selection marker; otherwise it opens the add-on popups for that slot. Subclasses can override
 * the redraw and the tap handling.
 */
using UnityEngine;

public class GunEquippedAddOnInfo : MonoBehaviour
{
	public GunAddOnSlot slot1;
	public GunAddOnSlot slot2;
	public GunAddOnSlot slot3;

	public GameObject objectSelect;
	public GameObject objectDesc;

	private uint currentGunID;

	private GunAddOnSlotNumber selectedSlot;
	private bool slotSelectMode;

	private void Awake()
	{
		objectSelect.SetActive(false);
	}

	private void OnEnable()
	{
		RadioStation.OnSpecifiedGunUpdate += SpecifiedGunUpdate;
	}

	private void OnDisable()
	{
		RadioStation.OnSpecifiedGunUpdate -= SpecifiedGunUpdate;
	}

	private void SpecifiedGunUpdate(uint gunID)
	{
		if (currentGunID == gunID)
		{
			SetEquippedAddOn(gunID);
		}
	}

	public void SetEquippedAddOn(uint gunID)
	{
		currentGunID = gunID;

		MasterData.WAS_GunInfo currentGun = LocalUserData.Instance.GetGunInfo(currentGunID);
		SetEquippedAddOn(currentGun);
	}

	protected virtual void SetEquippedAddOn(MasterData.WAS_GunInfo currentGun)
	{
		_UpdateSlot(GunAddOnSlotNumber.Slot1, currentGun);
		_UpdateSlot(GunAddOnSlotNumber.Slot2, currentGun);
		_UpdateSlot(GunAddOnSlotNumber.Slot3, currentGun);

		// The hint is shown only when all three slots are empty.
		objectDesc.SetActive(slot1.IsEmpty && slot2.IsEmpty && slot3.IsEmpty);
	}

	protected GunAddOnSlot _GetAddOnSlot(GunAddOnSlotNumber slotNum)
	{
		switch (slotNum)
		{
		case GunAddOnSlotNumber.Slot1: return slot1;
		case GunAddOnSlotNumber.Slot2: return slot2;
		case GunAddOnSlotNumber.Slot3: return slot3;
		}

		return null;
	}

	protected void _UpdateSlot(GunAddOnSlotNumber slotNumber, MasterData.WAS_GunInfo currentGun)
	{
		GunAddOnSlot slot = _GetAddOnSlot(slotNumber);

		if (slot == null)
		{
			MafiaDebug.Debug.LogErrorFormat("Invalid Add On Slot {0}", slotNumber);
			return;
		}

		// A slot stays locked while the gun's level is below its unlock level, e.g. unlock level
		// 10 on a level 7 gun shows the lock with 10.
		uint unLockLevel = currentGun.GetAddOnSlotUnLockLevel(slotNumber);

		if (unLockLevel > currentGun.gun_level)
		{
			slot.SetLock(unLockLevel);
		}
		else
		{
			slot.SetGunAddOn(currentGun.GetEquippedAddOnID(slotNumber));
		}
	}

	/// <summary>
	/// Turning select mode on moves the marker to Slot1 first, and turning it off hides the marker.
	/// The stored selected slot is kept either way.
	/// </summary>
	public void SetSelectSlotMode(bool select)
	{
		slotSelectMode = select;

		if (slotSelectMode)
		{
			_SelectSlot(GunAddOnSlotNumber.Slot1);
		}
		else
		{
			objectSelect.SetActive(false);
		}

		slot1.SetSelectMode(slotSelectMode);
		slot2.SetSelectMode(slotSelectMode);
		slot3.SetSelectMode(slotSelectMode);
	}

	public GunAddOnSlotNumber GetSelectedSlot()
	{
		return selectedSlot;
	}

	private void _SelectSlot(GunAddOnSlotNumber slotNumber)
	{
		GunAddOnSlot slot = _GetAddOnSlot(slotNumber);

		if (slot == null)
		{
			objectSelect.SetActive(false);

			MafiaDebug.Debug.LogErrorFormat("Invalid Add On Slot {0}", slotNumber);
			return;
		}

		// A locked slot hides the marker and leaves selectedSlot at its previous value.
		if (slot.IsLock)
		{
			objectSelect.SetActive(false);
			return;
		}

		objectSelect.SetActive(true);
		// The marker is placed at the slot's local position.
		objectSelect.transform.localPosition = slot.transform.localPosition;
		
		selectedSlot = slotNumber;

		return;
	}

	protected virtual void _OnSelectSlot(GunAddOnSlotNumber slotNumber)
	{
		if (slotSelectMode)
		{
			_SelectSlot(slotNumber);
		}
		else
		{
			GunAddOnSlot slot = _GetAddOnSlot(slotNumber);

			if (slot == null)
			{
				MafiaDebug.Debug.LogErrorFormat("Invalid Add On Slot {0}", slotNumber);
				return;
			}

			MasterData.WAS_GunInfo currentGun = LocalUserData.Instance.GetGunInfo(currentGunID);

			// Tapping a locked slot shows a warning with the gun name and the unlock level from
			// the master add-on slot row, instead of opening a popup.
			if (slot.IsLock)
			{
				MasterData.MasterGunAddOnSlot gunAddOnSlotInfo = MasterTable.Instance.GetMasterGunAddOnSlot(currentGunID);

				if (gunAddOnSlotInfo == null)
				{
					MafiaDebug.Debug.LogErrorFormat("Invalid AddOn Slot Info {0}:gun", currentGunID);
				}
				else
				{
					SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_AddOn_Slot_Unlock", currentGun.GetGunName(), gunAddOnSlotInfo.GetUnlockLevel(slotNumber)), SimpleInfoPopupData.SimpleInfoType.Warning);
				}

				return;
			}

			uint equippedId = currentGun.GetEquippedAddOnID(slotNumber);

			// An equipped ID of 0 opens the selection popup; any other ID opens the info popup for
			// the equipped add-on.
			if (equippedId == 0)
			{
				PopupManager.Open<GunAddOnSelectPopup>(new GunAddOnEquipInfo(currentGun, slotNumber));
			}
			else
			{
				PopupManager.Open<GunAddOnInfoPopup>(new GunAddOnEquipInfo(currentGun, slotNumber));
			}
		}
	}

	public void OnSelectSlot1()
	{
		_OnSelectSlot(GunAddOnSlotNumber.Slot1);
	}

	public void OnSelectSlot2()
	{
		_OnSelectSlot(GunAddOnSlotNumber.Slot2);
	}

	public void OnSelectSlot3()
	{
		_OnSelectSlot(GunAddOnSlotNumber.Slot3);
	}
}
