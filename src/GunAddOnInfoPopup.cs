/// <summary>
/// Shows add-on details for one gun slot by passing the gun record and slot from the popup data
/// straight to the GunAddOnInfo view.
/// </summary>
public class GunAddOnInfoPopup : PopupBase
{
    public GunAddOnInfo addOnInfo;

    GunAddOnEquipInfo _popupData;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        _popupData = data as GunAddOnEquipInfo;

        addOnInfo.SetAddOnEquippedGunID(_popupData);

    }

}

/// <summary>
/// Pairs a gun record with an add-on slot; used as popup data for the add-on info and select
/// popups.
/// </summary>
public class GunAddOnEquipInfo
{
    public MasterData.WAS_GunInfo gunInfo;
    public GunAddOnSlotNumber slotNumber;

    public GunAddOnEquipInfo(MasterData.WAS_GunInfo gun, GunAddOnSlotNumber slot)
    {
        gunInfo = gun;
        slotNumber = slot;
    }
}
