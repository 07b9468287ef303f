/*
 * Puts a gun, given as the tapped GunIcon, into one of three equip slots. Opening clears the slot
 * choice, registers a back handler and places a copy of the icon under pivotSlotSelected. After
 * opening ends, the equipped guns view and the marker refresh. The slot buttons set _selectedSlot,
 * and _UpdateSelectedUI moves the marker and enables equip only while a slot is chosen. On
 * success, OnEquipGun broadcasts the change, closes this popup and GunInfoPopup and shows a
 * notice.
 */
using Singleton;
using System;
using UnityEngine;

public class GunEquipPopup : PopupBase
{
    public EquippedGuns equippedGun;
    public GameObject objectSelect;
    public UIButton buttonEquip;

    public Transform pivotSlotSelected;

    /// <summary>
    /// Copy of the tapped icon, destroyed and recreated on each open.
    /// </summary>
    GunIcon loadedGunIconSlotSelected;

    GunSlot _selectedSlot;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        _selectedSlot = GunSlot.NONE;

        objectSelect.SetActive(false);

        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

        // data must be a GunIcon; it is cloned, not moved.
        LoadResource(data as GunIcon);

        base.OnOpenEnter(data, callback);
    }

    /// <summary>
    /// base.OnOpenEnd is not called here.
    /// </summary>
    public override void OnOpenEnd()
    {
        UpdateGunIcons();

        _UpdateSelectedUI();
    }

    void OnBackButton()
    {
        Close();
    }

    private void LoadResource(GunIcon selectedGunIcon)
    {
        if (loadedGunIconSlotSelected != null)
        {
            Destroy(loadedGunIconSlotSelected.gameObject);
        }
        loadedGunIconSlotSelected = PluginUtil.Instantiate(selectedGunIcon, pivotSlotSelected);
        loadedGunIconSlotSelected.UpdateGunIcon(selectedGunIcon.CurrentWASGunInfo);
    }

    public void OnSelectSlot1()
    {
        _selectedSlot = GunSlot.Slot1;
        _UpdateSelectedUI();
    }
    public void OnSelectSlot2()
    {
        _selectedSlot = GunSlot.Slot2;
        _UpdateSelectedUI();
    }
    public void OnSelectSlotDriver()
    {
        _selectedSlot = GunSlot.SlotDriver;
        _UpdateSelectedUI();
    }

    public void EquipGunSuccess()
    {
        RadioStation.UserDataUpdated();

        RadioStation.GunEquipped();

        Close();

        PopupManager.Close<GunInfoPopup>();

        Singleton<CEO>.Instance.ShowLoadingIndicator(false);

        SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_Gun_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
    }

    void UpdateGunIcons()
    {
        equippedGun.UpdateGuns(Singleton<LocalUserData>.Instance.selectedShooterGun1, Singleton<LocalUserData>.Instance.selectedShooterGun2, Singleton<LocalUserData>.Instance.selectedDriverGun, GunIcon.GunSlotCheckType.MyEquip, 0);
    }

    void _UpdateSelectedUI()
    {
        // GunSlot.NONE hides the marker.
        objectSelect.SetActive(_selectedSlot == GunSlot.Slot1 || _selectedSlot == GunSlot.Slot2 || _selectedSlot == GunSlot.SlotDriver);
        switch (_selectedSlot)
        {
            case GunSlot.Slot1:
                objectSelect.transform.position = equippedGun.pivotMainGun.transform.position;
                break;
            case GunSlot.Slot2:
                objectSelect.transform.position = equippedGun.pivotSubGun.transform.position;
                break;
            case GunSlot.SlotDriver:
                objectSelect.transform.position = equippedGun.pivotDriverGun.transform.position;
                break;
        }

        // The equip button is enabled exactly when the marker is visible, that is, when a slot is
        // chosen.
        buttonEquip.isEnabled = objectSelect.activeSelf;
    }

    public void OnEquipGun()
    {
        WAS_EQUIP_GUN req = new WAS_EQUIP_GUN();
        req.reqData.gun_master_id = loadedGunIconSlotSelected.CurrentWASGunInfo.gun_master_id;
        // The slot enum is sent as its uint value for the gun position.
        req.reqData.gun_position = (uint)_selectedSlot;
        req.resWasDataSuccessFn += (_packet) =>
        {
            EquipGunSuccess();
        };

        req.Send(true);
    }
}
