/*
 * Lists every owned add-on and equips the chosen one into the gun slot given by the popup data.
 * Opening fills the grid with one cell per owned add-on, hides the selection marker and disables
 * equip until a cell calls OnSelectAddOnCell. That call records the add-on, moves the marker onto
 * the cell and enables equip. SendEquipGunAddOn stores the add-on previously in the slot, sends
 * the request and, on success, broadcasts updates, refreshes an open GunInfoPopup and closes.
 */
using Singleton;
using System.Linq;
using UnityEngine;

public class GunAddOnSelectPopup : PopupBase
{
    public GridBase addOnGrid;
    public UIButton buttonEquip;
    public GameObject objectSelect;

    GunAddOnEquipInfo _popupData;
    MasterData.WAS_GunAddOn _selectedAddOn;

    /// <summary>
    /// Holds the add-on id that was in the slot before equipping; 0 means the slot was empty.
    /// </summary>
    uint _unEquipGunID;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);
        _popupData = data as GunAddOnEquipInfo;
        objectSelect.SetActive(false);
        addOnGrid.ClearChilds();
        // Each cell gets this popup so it can call OnSelectAddOnCell.
        addOnGrid.AddCells(Singleton<LocalUserData>.Instance.gun_addon.Select(x => new GunAddOnSelectCellData(x.gun_addon_master_id, this)).ToArray());

        buttonEquip.isEnabled = false;
    }

    public override void OnCloseEnd()
    {
        _popupData = null;
        _selectedAddOn = null;
        // While a cell is selected the marker sits under that cell, so it is moved back under the
        // grid panel before the cells are cleared.
        PluginUtil.AttachGameObject(objectSelect, addOnGrid.Panel.gameObject);
        objectSelect.SetActive(false);
        addOnGrid.ClearChilds();
        base.OnCloseEnd();
    }

    public void OnSelectAddOnCell(GunAddOnSelectCell cell, MasterData.WAS_GunAddOn selectedAddOn)
    {
        _selectedAddOn = selectedAddOn;
        buttonEquip.isEnabled = true;
        PluginUtil.AttachGameObject(objectSelect, cell.gameObject);
        objectSelect.SetActive(true);
    }

    public void SendEquipGunAddOn()
    {
        MasterData.WAS_GunInfo selectedGun = Singleton<LocalUserData>.Instance.GetGunInfo(_popupData.gunInfo.gun_master_id);
        // Read before sending, since after success the slot holds the new add-on.
        _unEquipGunID = selectedGun.GetEquippedAddOnID(_popupData.slotNumber);

        WAS_EQUIP_GUN_ADDON req = new WAS_EQUIP_GUN_ADDON();
        req.reqData.gun_master_id = _popupData.gunInfo.gun_master_id;
        req.reqData.gun_addon_slot_number = (uint)_popupData.slotNumber;
        req.reqData.gun_addon_master_id = _selectedAddOn.gun_addon_master_id;
        req.resWasDataSuccessFn += (_packet) =>
        {
            RadioStation.UserDataUpdated();

            if (_unEquipGunID != 0)
            {
                RadioStation.GunAddOnUpdate(_unEquipGunID);
            }
            RadioStation.GunAddOnUpdate(_selectedAddOn.gun_addon_master_id);
            RadioStation.SpecifiedGunUpdate(_popupData.gunInfo.gun_master_id);
            RadioStation.MyATKChanged();

            // Only an open GunInfoPopup is refreshed, and it is switched to its add-on tab.
            if (PopupManager.IsOpendPopup<GunInfoPopup>())
            {
                PopupManager.UpdateData<GunInfoPopup>(GunInfoPopupTab.AddonTab);
            }
            Close();

            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Add_On_Equipped"), SimpleInfoPopupData.SimpleInfoType.Info);
        };
        req.Send(true);
    }
}
