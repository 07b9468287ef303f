/*
 * Shows details for an add-on whose master id comes as a boxed uint, and tells the info view
 * whether the player owns it by looking it up in the local user data.
 */
using MasterData;
using Singleton;
using UnityEngine;

public class GunAddonDetailPopup : PopupBase
{
    public GunAddOnInfo addOnInfo;

    uint _curAddonID;


    public override void OnOpenEnter(object data, System.Action callback)
    {
        _curAddonID = (uint)data;

        if(Singleton<LocalUserData>.Instance.GetGunAddOn(_curAddonID) != null)
        {
            addOnInfo.SetGunAddInfo(_curAddonID, true);
        }
        else
        {
            addOnInfo.SetGunAddInfo(_curAddonID, false);
        }

        base.OnOpenEnter(data, callback);
    }
}
