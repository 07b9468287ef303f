/*
 * Equips an owned add-on into a chosen slot of a specific gun. The popup data names the gun and
 * the add-on. On open, three child views are spawned once and reused, showing the add-on card, its
 * stats and the gun's slots in slot-select mode. SendAddOnEquip reads the selected slot, stores
 * the id of the add-on that slot held, and sends the equip request. On success it broadcasts
 * updates for both add-ons, the gun and attack, then closes this popup and GunSelectPopup.
 */
using Singleton;
using UnityEngine;

public class GunAddOnEquipPopupData
{
    public uint gunMasterID;
    public MasterData.MasterGunAddOn masterGunAddOn;

    public GunAddOnEquipPopupData(uint gunID, MasterData.MasterGunAddOn masterAddOn)
    {
        gunMasterID = gunID;
        masterGunAddOn = masterAddOn;
    }
}

public class GunAddOnEquipPopup : PopupBase
{
    public GunAddOnCard prefabAddOnCard;
    public GunAddOnStatInfo prefabAddOnStatInfo;
    public GunEquippedAddOnInfo prefabGunEquippedAddOn;

    public Transform pivotAddOnCard;
    public Transform pivotAddOnStat;
    public Transform pivotEquippedAddOn;

    public UILabel labelGunName;
    public UILabel labelAddOnName;

    /// <summary>
    /// Spawned lazily in _InitPrefab and kept across opens.
    /// </summary>
    GunAddOnCard loadedAddOnCard;
    GunAddOnStatInfo loadedAddOnStatInfo;
    GunEquippedAddOnInfo loadedGunEquippedAddOn;

    GunAddOnEquipPopupData _popupData;

    /// <summary>
    /// Holds the id of the add-on previously in the selected slot; 0 means the slot was empty. It
    /// is set before each send and read in the success callback.
    /// </summary>
    uint _unEquipGunID;


    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        // The views must exist before the data below is written into them.
        _InitPrefab();

        _popupData = data as GunAddOnEquipPopupData;

        MasterData.WAS_GunAddOn myAdon = Singleton<LocalUserData>.Instance.GetGunAddOn(_popupData.masterGunAddOn.ID);
        // The card is filled from the player's own record of this add-on.
        loadedAddOnCard.UpdateMyGunAddOnCard(myAdon, true);

        loadedAddOnStatInfo.UpdateGunAddOnStat(_popupData.masterGunAddOn.ID);

        labelAddOnName.text = myAdon.GetAddOnName();

        MasterData.WAS_GunInfo myGun = Singleton<LocalUserData>.Instance.GetGunInfo(_popupData.gunMasterID);
        loadedGunEquippedAddOn.SetEquippedAddOn(_popupData.gunMasterID);
        // Slot-select mode lets the player pick the slot that SendAddOnEquip reads.
        loadedGunEquippedAddOn.SetSelectSlotMode(true);

        labelGunName.text = myGun.GetGunName();

    }

    void _InitPrefab()
    {
        if (loadedAddOnCard == null)
            loadedAddOnCard = PluginUtil.Instantiate(prefabAddOnCard, pivotAddOnCard);

        if (loadedAddOnStatInfo == null)
            loadedAddOnStatInfo = PluginUtil.Instantiate(prefabAddOnStatInfo, pivotAddOnStat);

        if (loadedGunEquippedAddOn == null)
            loadedGunEquippedAddOn = PluginUtil.Instantiate(prefabGunEquippedAddOn, pivotEquippedAddOn);
    }

    public void SendAddOnEquip()
    {
        MasterData.WAS_GunInfo selectedGun = Singleton<LocalUserData>.Instance.GetGunInfo(_popupData.gunMasterID);
        // Read before sending, since after success the slot holds the new add-on.
        _unEquipGunID = selectedGun.GetEquippedAddOnID(loadedGunEquippedAddOn.GetSelectedSlot());

        WAS_EQUIP_GUN_ADDON req = new WAS_EQUIP_GUN_ADDON();
        req.reqData.gun_master_id = _popupData.gunMasterID;
        req.reqData.gun_addon_slot_number = (uint)loadedGunEquippedAddOn.GetSelectedSlot();
        req.reqData.gun_addon_master_id = _popupData.masterGunAddOn.ID;
        req.resWasDataSuccessFn += (_packet) =>
        {
            RadioStation.UserDataUpdated();

            // The displaced add-on is refreshed only when the slot was occupied.
            if (_unEquipGunID != 0)
            {
                RadioStation.GunAddOnUpdate(_unEquipGunID);
            }
            RadioStation.GunAddOnUpdate(_popupData.masterGunAddOn.ID);
            RadioStation.SpecifiedGunUpdate(_popupData.gunMasterID);
            RadioStation.MyATKChanged();

            Close();
            // The gun select popup closes too, so the player returns past it after equipping.
            PopupManager.Close<GunSelectPopup>();

            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Add_On_Equipped"), SimpleInfoPopupData.SimpleInfoType.Info);
        };
        req.Send(true);
    }
}
