/*
 * Record element for a new highest league: it counts as new whenever the result carries
 * highest-league rewards, and it shows the new league's icon and name and the first reward.
 */
using UnityEngine;
using System.Collections;
using MafiaPacket;
using MafiaDebug;

public class NewRecordUI_ElementBase_League : NewRecordUI_ElementBase 
{
	public UISprite spriteLeague;
	public UILabel labelLeague;

	public override bool IsNewRecord(MasterData.BattleResult battleResult)
	{
		if( null == battleResult.rewards_highest_league || 0 == battleResult.rewards_highest_league.Length )
			return false;

		return true;
	}

	public override IEnumerator PlayNewRecord(MasterData.BattleResult battleResult)
	{
		InitRewardCard();

		_loadedRewardCard.gameObject.SetActive( true );
		gameObject.SetActive( true );
		
		MasterData.MasterLeagueInfo leagueInfo = MasterTable.Instance.GetMasterLeagueInfo( battleResult.new_league_master_id );
		// An unknown league logs an error and ends early, leaving the card and this object shown,
		// with no league details or reward set.
		if( null == leagueInfo )
		{
			MafiaDebug.Debug.LogErrorFormat( "NewRecordUI_ElementBase_League - Invalid league {0}", battleResult.new_league_master_id );
			yield break;
		}

		spriteLeague.spriteName = leagueInfo.Icon;
		labelLeague.text = leagueInfo.LocalLeagueName;

		_loadedRewardCard.SetReward( battleResult.rewards_highest_league[0] );
		yield return null;
	}

	public override void OnStopRecord()
	{
		_loadedRewardCard.gameObject.SetActive( false );
		gameObject.SetActive( false );
	}
}
