/*
 * Shows or hides the new and red-dot markers from a saved flag and the account's nickname change
 * count. It refreshes on enable, and on each change-name callback while enabled.
 */
using UnityEngine;
using Singleton;

public class ChangeNickNameIndicator : BaseIndicator {
	void OnEnable()
	{
		RadioStation.OnChangeNameCallBack += UpdateIndicator;
		UpdateIndicator();
	}
	void OnDisable()
	{
		RadioStation.OnChangeNameCallBack -= UpdateIndicator;
	}
	void UpdateIndicator()
	{
		bool isFirstPlayCheck = MafiaPlayerPrefs.GetBool("CheckChangeNickNameIndicator", false);
		// Once the stored flag is true, both markers stay hidden whatever the count; before that,
		// any nonzero count shows both.
		if (isFirstPlayCheck)
		{
			if (newIndicator != null)
			{
				newIndicator.SetActive(false);
			}
			if (redDotIndicator != null)
			{
				redDotIndicator.SetActive(false);
			}
		}
		else
		{
			if (newIndicator != null)
			{
				newIndicator.SetActive(Singleton<LocalUserData>.Instance.account.nickname_change_count != 0);
			}
			if (redDotIndicator != null)
			{
				redDotIndicator.SetActive(Singleton<LocalUserData>.Instance.account.nickname_change_count != 0);
			}
		}
	}
}
