/*
 * Shows an add-on after a level-up. The boxed master id drives a lazily spawned card and the
 * stat-difference view.
 */
using UnityEngine;

public class GunAddOnLevelUpPopup : PopupBase
{
    public GunAddOnCard prefabGunAddOnCard;
    public Transform pivotGunAddOnCard;
    public GunAddOnStatDiff addOnStatDiff;

    GunAddOnCard loadedGunAddOnCard;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        // data must be a boxed uint; any other type makes this unboxing throw
        // InvalidCastException.
        uint gunAddonMasterID = (uint)data;

        if (loadedGunAddOnCard == null)
            loadedGunAddOnCard = PluginUtil.Instantiate(prefabGunAddOnCard, pivotGunAddOnCard);

        loadedGunAddOnCard.UpdateMyGunAddOnCard(gunAddonMasterID, false);

        addOnStatDiff.UpdateGunAddOn(gunAddonMasterID);
    }
}
