/*
 * Lobby gun marker, refreshed only on enable: the new marker shows when the new-reward check for
 * ID 0 passes, else the red dot follows the argument-less upgrade check.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class GunIndicator_Lobby : BaseIndicator {
	void OnEnable()
	{
		UpdateIndicator();
	}

	void UpdateIndicator()
	{
		bool isSaveNewReward = SLUD.IsSavedNewRewardData(DefsReward.RewardType.GUN, 0);
		if (isSaveNewReward)
		{
			newIndicator.SetActive(true);
			redDotIndicator.SetActive(false);
		}
		else
		{
			newIndicator.SetActive(false);
			redDotIndicator.SetActive(Singleton<LocalUserData>.Instance.CheckUpgradeableGun());
		}
	}
}
