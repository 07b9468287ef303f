/*
 * On each enable, shows the new badge when a gun add-on or accessory reward (ID 0 of either type)
 * is saved as new; otherwise it hides that badge and shows a red dot only when an add-on or
 * accessory can be upgraded.
 */
using UnityEngine;

public class AddOnAndAccessoryIndicator_Lobby : BaseIndicator 
{
	private void OnEnable()
	{
		UpdateIndicator();
	}

	private void UpdateIndicator()
	{
		bool bNewIndicator = SLUD.IsSavedNewRewardData( DefsReward.RewardType.GUN_ADDON, 0 );
		if (bNewIndicator)
		{
			newIndicator.SetActive(true);
			redDotIndicator.SetActive(false);
		}
		else
		{
			bNewIndicator = SLUD.IsSavedNewRewardData( DefsReward.RewardType.ACCESSORY, 0 );
			if (bNewIndicator)
			{
				newIndicator.SetActive(true);
				redDotIndicator.SetActive(false);
			}
			else
			{
				newIndicator.SetActive(false);
				redDotIndicator.SetActive(LocalUserData.Instance.CheckUpgradeableGunAddOnOrAccessory());
			}
		} 
	}
}
