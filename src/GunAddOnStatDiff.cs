/*
 * Shows an owned add-on's stats at its previous and current level side by side, plus its name
 * tinted by rarity; an unowned ID only logs an error.
 */
using UnityEngine;
using Singleton;

public class GunAddOnStatDiff : MonoBehaviour
{
    public LabelGrade labelAddOnName;
    public GunAddOnStatDiffInfo oldStat;
    public GunAddOnStatDiffInfo newStat;

    public void UpdateGunAddOn( uint addOnID )
    {
        MasterData.WAS_GunAddOn addOn = Singleton<LocalUserData>.Instance.GetGunAddOn( addOnID );

        if( addOn == null )
        {
            MafiaDebug.Debug.LogErrorFormat( "Invalid Gun AddOn ID - {0}", addOnID );
            return;
        }

        // Both sides use the same add-on ID and differ only in the level passed to the master
        // table lookup.
        oldStat.UpdateGunAddOn( addOnID, addOn.gun_addon_level - 1 );
        newStat.UpdateGunAddOn( addOnID, addOn.gun_addon_level );

        labelAddOnName.SetLabel( addOn.GetAddOnName(), addOn.MasterData.Rarity_TGunAddonRarity_ID );
    }
}
