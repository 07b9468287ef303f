/*
 * Shows the PvP defeat screen: the last-damage panel, a reward grid built from the result's
 * rewards, and a battle history popup on request. Left and right clicks are passed to the state
 * machine as events.
 */
using UnityEngine;
using MafiaPacket;
using MafiaDebug;
using System.Linq;

public class PVPDefeatUI : ResultElementBaseUI {
	public GridBase				gridReward;	
	public LastDamageInfoUI		lastDamageInfo;

	private GameResultPopupData _curData;
	private BattleType _type;
	private MasterData.BattleResult _result;
	
	public override void UpdateUI( GameResultPopupData data, MafiaPacket.BattleType type )
	{
		_curData 	= data;
		_type	 	= type;
		_result 	= _curData.battleResult;

        if ( _curData.lastDamageInfo != null )
		{
			lastDamageInfo.Init( _curData.lastDamageInfo );
		}
		
		if( null != gridReward && null != _result )
		{
			gridReward.ClearChilds();
			// The grid is cleared first so that repeated updates don't stack cells; each reward is
			// mapped to one PvPVictoryRewardCellData.
			gridReward.AddCells( _result.rewards.Select( x=>  new PvPVictoryRewardCellData( x.type1, x.type2, x.amount, false)).ToArray());
		}
	}	

	public void OnBattleDetail()
	{
		if( null != _curData && null != _curData.battleHistories && null != _result )
		{
			// Needs UpdateUI to have stored data with histories and a result; otherwise the click
			// does nothing.
			PopupManager.Open<BattleHistoryPopup>( new BattleHistoryPopupData( _type, _result.IsWin, _curData.battleHistories ) );
		}
	}

	public void OnClickLeft()
	{
		fsm.SendEvent( "Click Left" );
	}

	public void OnClickRight()
	{
		fsm.SendEvent( "Click Right" );
	}
}
