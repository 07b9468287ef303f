/*
 * Record element for a new highest fame: it counts as new whenever the result carries highest-fame
 * rewards, and it shows old and new fame plus the first such reward.
 */
using UnityEngine;
using System.Collections;
using MafiaPacket;

public class NewRecordUI_ElementBase_Fame : NewRecordUI_ElementBase
{
	public UILabel labelOldFame;
	public UILabel labelNewFame;
	
	public override bool IsNewRecord(MasterData.BattleResult battleResult)
	{
		if( null == battleResult.rewards_highest_fame || 0 == battleResult.rewards_highest_fame.Length )
			return false;

		return true;
	}
	
	public override IEnumerator PlayNewRecord(MasterData.BattleResult battleResult)
	{
		InitRewardCard();

		_loadedRewardCard.gameObject.SetActive( true );
		gameObject.SetActive( true );

		// N0 adds group separators and no decimals, e.g. 12345 shows as 12,345 under an English
		// culture.
		labelOldFame.text = battleResult.old_fame.ToString( "N0" );
		labelNewFame.text = battleResult.new_fame.ToString( "N0" );

		_loadedRewardCard.SetReward( battleResult.rewards_highest_fame[0] );
		yield return null;
	}

	public override void OnStopRecord()
	{
		_loadedRewardCard.gameObject.SetActive( false );
		gameObject.SetActive( false );
	}
}
