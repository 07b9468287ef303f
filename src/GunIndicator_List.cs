/*
 * Sets the markers for one gun in a list: a saved new-reward entry for that gun shows the new
 * marker, otherwise the red dot follows the gun's upgrade check.
 */
using UnityEngine;
using Singleton;

public class GunIndicator_List : BaseIndicator {
	public void UpdateIndicator(uint gunID)
	{
		bool isSaveNewReward = SLUD.IsSavedNewRewardData(DefsReward.RewardType.GUN, gunID);
        if (isSaveNewReward)
        {
			newIndicator.SetActive(true);
			redDotIndicator.SetActive(false);
		}
		else
        {
            newIndicator.SetActive(false);
            redDotIndicator.gameObject.SetActive(
                Singleton<LocalUserData>.Instance
                    .CheckUpgradeableGun(gunID));
        }
	}
}
