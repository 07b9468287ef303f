/*
 * Refreshes the star box progress bar and count label each time the object is enabled, from the
 * user's last star count over the global open threshold; e.g. 6 of 10 stars gives 0.6.
 */
using UnityEngine;
using Singleton;

public class StarBoxProgress : MonoBehaviour 
{
	public UIProgressBar	progressBox;
	public UILabel			labelProgress;

	void OnEnable()
	{
		_UpdateUI();
	}

	void _UpdateUI()
	{
		progressBox.value = (float)Singleton<LocalUserData>.Instance.league_star_box.LastStarCount / (float)Singleton<GlobalValue>.Instance.league_star_box_open_star_count;
		labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", Singleton<LocalUserData>.Instance.league_star_box.LastStarCount , Singleton<GlobalValue>.Instance.league_star_box_open_star_count);
	}
}
