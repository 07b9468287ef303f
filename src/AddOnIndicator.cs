/*
 * Shows the new badge for one add-on, unless onlyRedDot is set. Whenever that badge ends up
 * hidden, it shows a red dot if the add-on can be upgraded.
 */
using UnityEngine;

public class AddOnIndicator : BaseIndicator 
{
	public void UpdateIndicator(uint addOnID, bool onlyRedDot = false)
	{ 
		if(!onlyRedDot)
		{
			var isNew = SLUD.IsSavedNewRewardData( DefsReward.RewardType.GUN_ADDON, addOnID );

			newIndicator.SetActive(isNew);
		}
		else
		{
			newIndicator.SetActive(false);
		}

		if (!newIndicator.activeSelf)
		{
			var hasMoney = LocalUserData.Instance.CheckUpgradeableGunAddOn(addOnID);

			redDotIndicator.SetActive(hasMoney);
		}
	}
}
