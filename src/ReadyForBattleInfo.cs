/*
 * Fills one player's ready-screen card: name, level, league name, emblem, backdrop grade, fame
 * score, family and season title. UpdateInfo takes user, league and family data and sets each part
 * whose reference is present. UpdateTutorialInfo fills the card from the tutorial's scripted
 * opponent instead, or hides most of it when there is none. UpdateInfo also records whether a
 * title texture was loaded, and TitleActive shows the title only when it is asked to and a title
 * was loaded.
 */
using UnityEngine;

public class ReadyForBattleInfo : MonoBehaviour {
	public UILabel userName;
	public UILabel familyName;
	public UILabel leagueName; 
	public UILabel leagueScore;
	public FamilyMark familyMark;
	public LeagueInsigniaCreator leagueMark;
	public SpriteGradeArray spriteGradeLeagueBack;
	public UILabel labelLevel;
	public UITexture titleTex;

	/// <summary>
	/// Set by UpdateInfo; TitleActive keeps the title hidden while this is false.
	/// </summary>
	private bool hasTitle = false;

	public void SetNomalBattleMode(bool isNomalMode) {
		// Normal mode hides the fame score.
		leagueScore.gameObject.SetActive(!isNomalMode);
	}

	public void UpdateTutorialInfo() {
		if(Singleton<TutorialManager>.Instance.jackInfo == null) {
			userName.gameObject.SetActive(false);
			leagueScore.gameObject.SetActive(false);
			leagueName.gameObject.SetActive(false);
			leagueMark.gameObject.SetActive(false);
			familyName.gameObject.SetActive(false);
			if(titleTex != null)
				titleTex.gameObject.SetActive(false);
			return;
		}

        userName.text = Localization.Get(Singleton<TutorialManager>.Instance.jackInfo.Name);
        leagueScore.text = Singleton<TutorialManager>.Instance.jackInfo.Score.ToString();
        leagueName.text = Localization.Get(Singleton<TutorialManager>.Instance.jackInfo.LeagueName);

        leagueMark.Set(Singleton<TutorialManager>.Instance.jackInfo.SpriteName,
        	            Singleton<LocalUserData>.Instance.league.godfather_win_count, false);
	
		if(titleTex != null)
			titleTex.gameObject.SetActive(false); 
			
		familyName.gameObject.SetActive(false);	
	}

	public void UpdateInfo(UserData userData, MasterData.WASObjectLeague leagueInfo, MasterData.WASObject_Family family) {
		if (userData == null) {
			return;
		}

		userName.text = userData.user_nickname;

		if(null != labelLevel){
			labelLevel.text = DefsString.ToLevelString(userData.user_level);
		}

		if (leagueInfo != null) {
			MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(leagueInfo.league_master_id);
			if (masterLeagueInfo != null) {
				if (leagueName != null) leagueName.text = masterLeagueInfo.LocalLeagueName;
				if(null != leagueMark){ 
					leagueMark.Set(leagueInfo.MasterLeague.Icon, leagueInfo.godfather_win_count, false);
				}
				if(null != spriteGradeLeagueBack){ 
					// The table grade minus one is the index into the sprite array, so grade 3
					// selects entry 2.
					spriteGradeLeagueBack.SetGrade((uint)masterLeagueInfo.Grade - 1);
				}
				if(null != leagueScore){
					leagueScore.text = userData.league.user_fame.ToString();
				}
			}
		}

		if(family != null) {
			familyName.gameObject.SetActive(true);
			familyName.text = family.family_name;
			familyMark.SetFamilyMark(family.family_mark_master_id);
		}

		else {
			// Without a family, the name is hidden and the mark is set with id 0.
			familyName.gameObject.SetActive(false);
			familyMark.SetFamilyMark(0);
		}

		hasTitle = false;
		// A title is looked up only for a last-season rank above zero, and only in the GodFather
		// season reward table.
		if(null != titleTex && userData.league_last_season_rank > 0){
			MasterData.MasterLeagueSeasonReward masterLeagueSeasonReward = MasterTable.Instance.GetMasterLeagueSeasonReward(DefsLeague.LeagueGrade.GodFather, userData.league_last_season_rank);
			if(null != masterLeagueSeasonReward && masterLeagueSeasonReward.RankTitle != string.Empty){
				hasTitle = true;
				// Another player's title gets _R appended to its name, so T1 becomes T1_R; the
				// local user's title uses the name as it is.
				string titleName = (userData.account_idx == Singleton<LocalUserData>.Instance.account_idx) ? masterLeagueSeasonReward.RankTitle : string.Format("{0}_R", masterLeagueSeasonReward.RankTitle);
				titleTex.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture__league", titleName, LoadedAssetType.Temp);
			}
		}
	}

	public void TitleActive(bool active){
		if(null != titleTex){
			titleTex.gameObject.SetActive(active && hasTitle);
		}
	}
}
