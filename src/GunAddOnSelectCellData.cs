/*
 * Pairs an add-on ID with the picker popup to notify; AddOn looks the user's add-on up again on
 * every read instead of caching it.
 */
using UnityEngine;
using Singleton;

public class GunAddOnSelectCellData
{
    public uint AddOnID;
    public GunAddOnSelectPopup AddOnSelectPopup;

    public GunAddOnSelectCellData( uint addOnID, GunAddOnSelectPopup selectPopup )
    {
        AddOnID = addOnID;
        AddOnSelectPopup = selectPopup;
    }

    public MasterData.WAS_GunAddOn AddOn
    {
        get
        {
            return Singleton<LocalUserData>.Instance.GetGunAddOn( AddOnID );
        }
    }
}
