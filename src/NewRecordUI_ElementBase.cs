/*
 * Base for one new-record display: NewRecordUI asks IsNewRecord, then runs PlayNewRecord.
 * InitRewardCard creates the reward card under its pivot once, reuses it afterwards, and leaves it
 * hidden for the caller to show.
 */
using UnityEngine;
using System.Collections;
using MafiaPacket;

public abstract class NewRecordUI_ElementBase : MonoBehaviour 
{
	public RewardCard prefabRewardCard;
	public Transform pivotRewardCard;

	protected RewardCard _loadedRewardCard;

	public abstract bool IsNewRecord( MasterData.BattleResult battleResult );
	public abstract IEnumerator PlayNewRecord( MasterData.BattleResult battleResult );
	public abstract void OnStopRecord();

	protected void InitRewardCard()
	{
		if( _loadedRewardCard == null )
		{
			_loadedRewardCard = PluginUtil.Instantiate<RewardCard>( prefabRewardCard, pivotRewardCard );
		}
		_loadedRewardCard.gameObject.SetActive( false );
	}
}
