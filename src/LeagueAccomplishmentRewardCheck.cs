/*
 * Shows its UI root only when a league entry exists at the current master ID plus one and the
 * highest league reached is not above the current one. The button opens the reward popup for that
 * next ID.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class LeagueAccomplishmentRewardCheck : MonoBehaviour
{
	public GameObject objectUIRoot;

	void OnEnable()
	{
		var myNextLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(Singleton<LocalUserData>.Instance.league.league_master_id + 1);
		if(myNextLeagueInfo == null)
		{
			objectUIRoot.SetActive(false);
			return;
		}
		
		objectUIRoot.SetActive(Singleton<LocalUserData>.Instance.user_highest_league_master_id <= Singleton<LocalUserData>.Instance.league.league_master_id);
	}
	public void ShowAccomplishmentReward()
	{
		PopupManager.Open<LeagueAccomplishmentRewardPopup>(Singleton<LocalUserData>.Instance.league.league_master_id + 1, null, null, true);
	}
}
