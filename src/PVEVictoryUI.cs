/*
 * Fills the PvE victory reward grid from the battle result, and shows the star object only outside
 * scenario replays and tutorials.
 */
using UnityEngine;
using Singleton;

public class PVEVictoryUI : ResultElementBaseUI 
{
	public GridBase		rewardGrid;
	public GameObject	PveStar;

	private MasterData.BattleResult _result;

	public override void UpdateUI( GameResultPopupData data, MafiaPacket.BattleType type )
	{
		_result = data.battleResult;
		
		rewardGrid.ClearChilds();

		if( null != _result && null != _result.rewards )
		{
			rewardGrid.AddCells( _result.rewards );
			rewardGrid.ResetPosition();
		}

		PveStar.SetActive( !Singleton<ScenarioManager>.Instance.IsReplaying && !Singleton<TutorialManager>.Instance.isPlaying );
	}

	/// <summary>
	/// True only when a stored result has at least one reward, so it is false before UpdateUI runs.
	/// </summary>
	public bool SendRewardCount()
	{
		if( _result != null && _result.rewards != null && 0 < _result.rewards.Length )
		{
			return true;
		}
		return false;
	}
}
