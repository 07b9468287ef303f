/*
 * Picks how a box can be upgraded. It offers an ad while ad upgrades are left and an ad is
 * available, otherwise rubies if the box has a price. If neither applies, it hides itself.
 */
using UnityEngine;

public class PvpBoxUpgradeChecker : MonoBehaviour 
{
    internal enum BoxUpgradeType
    {
        AD_Upgrade,
        Ruby_Upgrade,
    }

    public ObjectSelector upgradeTypeSelector;

    public void CheckBoxUpgrade(MasterData.WasObject_LeaguePvPBox league_pvp_box)
    {
        if(league_pvp_box.league_pvp_box_upgrade_ad_count > 0
            && ADManager.Instance.CheckAdvertisement(AdRewardType.BOX_UPGRADE))
        {
            upgradeTypeSelector.Select((int)BoxUpgradeType.AD_Upgrade);
        }
        else if (league_pvp_box.MasterData.UpgradePrice > 0)
        {
            upgradeTypeSelector.Select((int)BoxUpgradeType.Ruby_Upgrade);
        }
        else
        {
            // UpdateBox turns it back on before each check.
            gameObject.SetActive(false);
        }
    }
}
