/*
 * Shows today's family points and common and rare donation counts against the current league's
 * daily limits. It also shows the time left until local midnight. When the league master record is
 * missing, the panel hides itself.
 */
using System;
using BeaconTool;
using MAFIA;
using UnityEngine;

public class DonationInfoUI : MonoBehaviour
{
	public UILabel dailyFamilyPoint;
	public UILabel dailyCommonDonated;
	public UILabel dailyRareDonated;
	public UILabel refreshTime;

	public void OnEnable()
	{
		gameObject.SetActive(true);
		var leagueMaster = MasterTable.Instance.GetMasterLeagueInfo(LocalUserData.it.league.league_master_id);
		if (leagueMaster != null)
		{
			dailyFamilyPoint.text = string.Format("{0} : {1}/{2}"	, Localization.Get("Label_Family_Point_Desc")
																	, LocalUserData.it.daily_fp.ToString("N0")
																	, LocalUserData.it.daily_max_fp.ToString("N0"));
			dailyCommonDonated.text = string.Format("{0} : {1}/{2}", Localization.Get("Label_Family_DonateCount_Common")
																	, LocalUserData.it.GetDonationCount(GunGrade.Common).ToString("N0")
																	, leagueMaster.CommonPerDayLimit.ToString("N0"));
			dailyRareDonated.text = string.Format("{0} : {1}/{2}", Localization.Get("Label_Family_DonateCount_Rare")
																	, LocalUserData.it.GetDonationCount(GunGrade.Rare).ToString("N0")
																	, leagueMaster.RarePerDayLimit.ToString("N0"));

			// Time from now to the next local midnight; at 21:30 this is 2 hours 30 minutes.
			TimeSpan timeRemain = DateTime.Today.AddDays(1) - DateTime.Now;
			refreshTime.text = string.Format("{0} : {1}", Localization.Get("Label_Family_DonateRefresh")	, DurationIndicator.SecondsToString(timeRemain, DurationIndicator.TimeType.Default));
		}
		else
		{
			// Deactivating inside OnEnable keeps the panel hidden until something enables it
			// again, which reruns this check.
			gameObject.SetActive(false);
		}
	}
}
