/*
 * Chooses between the new marker and the upgrade red dot for characters, rechecking on enable and
 * on each new-character-saved callback while enabled.
 */
using MasterData;
using UnityEngine;
using Singleton;

public class CharacterIndicator : BaseIndicator
{
	void OnEnable()
	{
		CheckCharacter();

		RadioStation.OnNewCharacterSaved += this.CheckCharacter;
	}
    void OnDisable()
    {
        RadioStation.OnNewCharacterSaved -= this.CheckCharacter;
    }

	private void CheckCharacter()
	{
		// A saved new character or costume wins, and the red dot stays hidden even if an upgrade
		// is possible.
		if (SLUD.IsSavedNewRewardData(DefsReward.RewardType.CHARACTER, 0))
		{
			newIndicator.SetActive(true);
			redDotIndicator.SetActive(false);
		}
		else if (SLUD.IsSavedNewCostume())
		{
			newIndicator.SetActive(true);
			redDotIndicator.SetActive(false);
		}
		else
		{
			newIndicator.SetActive(false);
			redDotIndicator.SetActive(
				Singleton<LocalUserData>.Instance
					.CheckUpgradeableCharacter());
		}
	}
}
