/*
 * Grid cell for the PvP victory screen. It shows either an "empty reward" marker or a RewardCard
 * for the reward, along with a label giving the remaining performance-reward count. During hot
 * time the label is replaced by a hot-time indicator. The reward card is created on first use and
 * reused on later updates.
 */
using Singleton;
using UnityEngine;

public class PvPVictoryRewardCell : GridCellBase
{
    public RewardCard prefabRewardCard;
    public GameObject objectEmptyReward;

    public UILabel labelPerformanceRewardCount;

	public GameObject objectHotTimeIndicator;

    private RewardCard _loadedRewardCard;

    protected override void UpdateCellData(object data)
    {
        // The cast yields null for other data types, and the next line would then throw.
        var cellData = data as PvPVictoryRewardCellData;
        if (this.objectEmptyReward != null) this.objectEmptyReward.SetActive(cellData.IsEmptyReward);
        if (false == cellData.IsEmptyReward)
        {
            if (this._loadedRewardCard == null)
            {
                this._loadedRewardCard = PluginUtil.Instantiate(this.prefabRewardCard, this.transform);
            }

            this._loadedRewardCard.gameObject.SetActive(true);
            this._loadedRewardCard.SetReward(cellData.rewardType1, cellData.rewardType2, cellData.rewardAmount);
            if (this.labelPerformanceRewardCount != null)
            {
                this.labelPerformanceRewardCount.gameObject.SetActive(true);
                // The first argument is the remaining count. For example, max 5 and received 2
                // passes 3 and 5 to the localized format.
                this.labelPerformanceRewardCount.text = Localization.Format("Label_Performance_Reward_Count", 
                    Singleton<NetworkRsvDataHolder>.Instance.max_performance_reward_count - Singleton<NetworkRsvDataHolder>.Instance.performance_reward_count,
                    Singleton<NetworkRsvDataHolder>.Instance.max_performance_reward_count);
            }
        }
        else
        {
            if (null != this._loadedRewardCard) this._loadedRewardCard.gameObject.SetActive(false);
            if (null != this.labelPerformanceRewardCount) this.labelPerformanceRewardCount.gameObject.SetActive(false);
        }

		// This runs after the reward branch, so during hot time it hides the count label even when
		// a reward was shown.
		if(objectHotTimeIndicator != null)
		{
			if(cellData.nowHotTime)
			{
				objectHotTimeIndicator.SetActive(true);
				if (labelPerformanceRewardCount != null)
					labelPerformanceRewardCount.gameObject.SetActive(false);
			}
			else
			{
				objectHotTimeIndicator.SetActive(false);
			}
		}
    }
}
