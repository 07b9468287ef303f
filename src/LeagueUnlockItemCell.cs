/*
 * Grid cell that shows one unlockable league reward on a reward card.
 */
using UnityEngine;

public class LeagueUnlockItemCell : GridCellBase
{
    public RewardCard prefabRewardCard;

    RewardCard _loadedRewardCard;
    MasterData.BaseReward _rewardInfo;
    /// <summary>
    /// Creates the card under this cell on first access and reuses it for all later data.
    /// </summary>
    RewardCard _RewardCard
    {
        get
        {
            if (_loadedRewardCard == null)
            {
                _loadedRewardCard = RewardCard.InstanciateRewardCard(prefabRewardCard,transform);
            }
            return _loadedRewardCard;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _rewardInfo = data as MasterData.BaseReward;

        if (_rewardInfo == null)
        {
            MafiaDebug.Debug.LogError("LeagueUnlockItemCell _rewardInfo is null");
            // Data that is null or not a BaseReward logs an error and leaves the previous card
            // content in place.
            return;
        }

        _RewardCard.SetReward(_rewardInfo.type1, _rewardInfo.type2, 1);
    }
}
