/*
 * Fills the local player's league panel each time it is enabled. It sets the fame gauge and value,
 * the emblem, the league and group names, the group rank, the grade-colored backdrop, the gauge
 * and the fame label, and this season's win and loss counts. It reads only the local user's league
 * data and has no update hook, so it shows what that data held at enable time.
 */
using UnityEngine;

public class ReadyForBattleMyLeague : MonoBehaviour {
	public LeagueInsigniaCreator leagueMark;
	public UILabel labelFame;
	public LeagueFameGauge leagueFameGauge;
	public UILabel labelLeagueName;
	public UILabel labelLeagueGroupName;
	public UILabel labelLeagurGroupRank;	
	public SpriteGradeArray spriteGradeLeagueBack;
	public SpriteGradeColorArray spriteGradeGauge;
	public LabelGradeArray labelGradeFame;
	public UILabel labelCurrentSeasonWinLose;

	void OnEnable(){
		leagueFameGauge.SetLeague(Singleton<LocalUserData>.Instance.league);
		labelFame.text = Singleton<LocalUserData>.Instance.league.user_fame.ToString("N0");

		leagueMark.Set(Singleton<LocalUserData>.Instance.league.MasterLeague.Icon, Singleton<LocalUserData>.Instance.league.godfather_win_count, false);

		labelLeagueName.text = Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName;
		labelLeagueGroupName.text = Singleton<LocalUserData>.Instance.league.LeagueGroupName;

		// A group rank of 0 hides the rank label; any other rank is shown through the localized
		// format.
		if(Singleton<LocalUserData>.Instance.league.league_group_rank != 0){
			labelLeagurGroupRank.gameObject.SetActive(true);
			labelLeagurGroupRank.text = Localization.Format("Label_League_Ready_For_Battle_Group_Rank", Singleton<LocalUserData>.Instance.league.league_group_rank);
		}
		else{
			labelLeagurGroupRank.gameObject.SetActive(false);
		}

		// The grade minus one indexes all three grade arrays, so grade 1 picks the first entry in
		// each.
		spriteGradeLeagueBack.SetGrade((uint)Singleton<LocalUserData>.Instance.league.MasterLeague.Grade - 1);
		spriteGradeGauge.SetGrade((uint)Singleton<LocalUserData>.Instance.league.MasterLeague.Grade - 1);
		labelGradeFame.SetGrade((uint)Singleton<LocalUserData>.Instance.league.MasterLeague.Grade - 1);

		labelCurrentSeasonWinLose.text = Localization.Format("Label_Current_Season_Win_Lose", Singleton<LocalUserData>.Instance.league.season_win_count, Singleton<LocalUserData>.Instance.league.season_lose_count);
	}
}
