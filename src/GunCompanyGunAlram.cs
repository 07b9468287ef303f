/*
 * Shows the new or red-dot marker for one gun company. UpdateIndicatorGunCompany sets the company
 * ID; after that, broadcasts on the GunCompanyGunAlram channel refresh the markers only when their
 * argument equals that ID.
 */
using UnityEngine;
using Singleton;

public class GunCompanyGunAlram : BaseIndicator
{
    /// <summary>
    /// Zero until UpdateIndicatorGunCompany runs, so before then only broadcasts with argument 0
    /// pass the check.
    /// </summary>
    uint _companyID = 0;


    void OnEnable()
    {
        RadioStation.RegistCallback("GunCompanyGunAlram", _UpdateIndicator);
    }

    void OnDisable()
    {
        RadioStation.UnRegistCallback("GunCompanyGunAlram", _UpdateIndicator);
    }

    void _UpdateIndicator(object arg)
    {
        // The argument must be a boxed uint; any other type makes the unboxing cast throw.
        if (_companyID == (uint)arg)
            UpdateIndicatorGunCompany((uint)arg);
    }
    

    public void UpdateIndicatorGunCompany(uint companyID)
    {
        _companyID = companyID;

        var gunSavedLists = SLUD.LoadSavedNewRewardData(DefsReward.RewardType.GUN);

        if (gunSavedLists != null && gunSavedLists.Length > 0)
        {
            for (int i = 0; i < gunSavedLists.Length; i++)
            {
                var gunInfo = Singleton<LocalUserData>.Instance.GetGunInfo(gunSavedLists[i]);
                // The first saved new gun that belongs to this company is enough to show the new
                // marker.
                if (gunInfo != null && gunInfo.MasterGun.Company_TGunCompany_ID == _companyID)
                {
                    newIndicator.SetActive(true);
                    redDotIndicator.SetActive(false);
                    return;
                }
            }
        }

        newIndicator.SetActive(false);
        redDotIndicator.gameObject.SetActive(
            Singleton<LocalUserData>.Instance
                .CheckUpgradeableCompanyGun(_companyID));
    }
}
