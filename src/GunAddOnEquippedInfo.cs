/*
 * Shows which gun an owned add-on is mounted on. UpdateAddOnEquip hides the whole panel for
 * unowned cards; otherwise it fills the gun icon, grade and name from local user data. It also
 * remembers that gun's ID so OnShowEquippedAddOn can open a lazily created panel for that gun.
 */
using UnityEngine;
using Singleton;

public class GunAddOnEquippedInfo : MonoBehaviour
{
    public UITexture        textureGunIcon;
    public TextureGradeArray gunGrade;
    public UILabel          labelGunName;

    public GunEquippedAddOnInfo prefabEquippedAddOnInfo;
    public Transform            pivotEquippedAddOn;

    GunEquippedAddOnInfo loadedEquippedAddOnInfo = null;

    /// <summary>
    /// Stays zero until an equipped gun is found, and is passed unchanged to SetEquippedAddOn.
    /// </summary>
    uint currentGunID = 0;

    void Awake()
    {
        // Awake hides the detail panel, so it only appears after OnShowEquippedAddOn.
        OnCloseEquippedAddOn();
    }

    public void UpdateAddOnEquip( GunAddOnCard addOnCard )
    {
        if( addOnCard.IsMyCard )
        {
            gameObject.SetActive( true );

            MasterData.WAS_GunInfo wasGunInfo = Singleton<LocalUserData>.Instance.GetAddOnEquippedGun( addOnCard.masterAddOn.ID );

            if( wasGunInfo != null )
            {
                currentGunID = wasGunInfo.gun_master_id;
                textureGunIcon.gameObject.SetActive( true );

                MasterData.MasterRewardTable masterReward = RewardUIManager.GetMasterRewardInfo( 10u, currentGunID );
                textureGunIcon.mainTexture = masterReward.GetRewardIcon();
                gunGrade.SetGrade( masterReward.RewardGrade );

                labelGunName.text = wasGunInfo.GetGunName();
            }
            else
            {
                textureGunIcon.gameObject.SetActive( false );
            }
        }
        else
        {
            gameObject.SetActive( false );
        } 
    }

    public void OnShowEquippedAddOn()
    {
        pivotEquippedAddOn.gameObject.SetActive( true );

        if( loadedEquippedAddOnInfo == null )
        {
            loadedEquippedAddOnInfo = PluginUtil.Instantiate<GunEquippedAddOnInfo>( prefabEquippedAddOnInfo, pivotEquippedAddOn );
        }

        // Reuses the single instance and refreshes it for whichever gun UpdateAddOnEquip last
        // stored.
        loadedEquippedAddOnInfo.SetEquippedAddOn( currentGunID );
    }

    public void OnCloseEquippedAddOn()
    {
        pivotEquippedAddOn.gameObject.SetActive( false );
    }
}
