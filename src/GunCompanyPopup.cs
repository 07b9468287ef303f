/*
 * Shows a gun company and its friendship entries. A back handler that closes the popup is
 * registered, then the company view and friendship grid are filled from the MasterGunCompany
 * passed as data.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunCompanyPopup : PopupBase
{
    public GunCompany gunCompany;
    public GunCompanyFriendshipGrid friendshipGrid;

    MasterData.MasterGunCompany currentCompany;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

        currentCompany = data as MasterData.MasterGunCompany;

        gunCompany.UpdateGunCompany(currentCompany);

        List<MasterData.MasterGunCompanyFriendShip> companyFriendShipList = new List<MasterData.MasterGunCompanyFriendShip>();
        // TryGetValue replaces the new list; with no entry for this company ID the grid is left
        // untouched.
        if (MasterTableClassified.Instance.master_gun_company_friendship_classified.TryGetValue(currentCompany.ID, out companyFriendShipList))
        {
            friendshipGrid.InitList(companyFriendShipList.ToArray());
        }

        base.OnOpenEnter(data, callback);
    }

    void OnBackButton()
    {
        Close();
    }
}
