/*
 * Grid cell that forwards each data item, as a BaseReward, to an existing prefab reward card.
 */
using UnityEngine;

public class RewardCell_PrefabReward : GridCellBase
{
	public PrefabRewardCard	prefabRewardCard;
	
	protected override void UpdateCellData(object data)
	{
		prefabRewardCard.Instance.SetReward(data as MasterData.BaseReward);
	}
}
