/*
 * On each enable, fills the player's league and group names and a fame bar that runs from the
 * previous league's promote threshold to the current league's.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class LeagueMyGroup : MonoBehaviour
{
	public UILabel labelLeagueName;
	public UILabel labelLeagueGroupName;
	
	public UILabel labelPromoteFameMax;
	public UILabel labelPromoteFameMin;
	
	public UILabel labelPromoteFameCurrent;
	public UIProgressBar progressPromoteFame;
	
	
	void OnEnable()
	{
		//리그이름(색깔), 리그그룹이름(연동), 리그 명성, 명성게이지(min,max, current)

		labelLeagueName.text = Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName;
        labelLeagueGroupName.text = Singleton<LocalUserData>.Instance.league.LeagueGroupName;
		float minFame = 0f;

		// With no entry at ID minus one, the bar starts at 0.
		MasterLeagueInfo prevLeague = MasterTable.Instance.GetMasterLeagueInfo(Singleton<LocalUserData>.Instance.league.league_master_id - 1);
		if (prevLeague != null)
			minFame = prevLeague.PromoteFame;

		// Example: a previous threshold of 500, current 1500 and fame 750 set the bar to
		// (750-500)/(1500-500) = 0.25.
		progressPromoteFame.value = (Singleton<LocalUserData>.Instance.league.user_fame - minFame) / (Singleton<LocalUserData>.Instance.league.MasterLeague.PromoteFame - minFame);

        // 최대값 (6자리 이상으로 표시하지 않는다).
        if (6 < Singleton<LocalUserData>.Instance.league.MasterLeague.PromoteFame.ToString().Length)
        {
            labelPromoteFameMax.text = "-";
        }
        else
        {
            // The shown maximum is one below the threshold, so 1500 displays as 1,499.
            labelPromoteFameMax.text = (Singleton<LocalUserData>.Instance.league.MasterLeague.PromoteFame - 1).ToString("N0");
        }

		labelPromoteFameMin.text = minFame.ToString("N0");
		labelPromoteFameCurrent.text = Singleton<LocalUserData>.Instance.league.user_fame.ToString("N0");
	}
}
