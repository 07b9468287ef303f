/*
 * Grid cell that creates one reward card under itself on the first update and reuses it to show
 * each BaseReward passed in.
 */
using UnityEngine;

public class RewardCell : GridCellBase
{
	public RewardCard	prefabRewardCard;

	private RewardCard _loadedRewardCard;

	protected override void UpdateCellData(object data)
	{
		if(_loadedRewardCard == null)
		{
			_loadedRewardCard = PluginUtil.Instantiate(prefabRewardCard, transform);
		}
			
		_loadedRewardCard.SetReward(data as MasterData.BaseReward);
	}
}
