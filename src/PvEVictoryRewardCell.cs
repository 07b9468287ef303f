/// <summary>
/// Grid cell that shows a MasterData.BaseReward through a RewardCard, which is created on the first
/// update and reused after that.
/// </summary>
public class PvEVictoryRewardCell : GridCellBase
{
    public RewardCard prefabRewardCard;

    private RewardCard _rewardCard;

    protected override void UpdateCellData(object data)
    {
        var rewardData = data as MasterData.BaseReward;

        if (this._rewardCard == null)
            this._rewardCard = PluginUtil.Instantiate(this.prefabRewardCard, this.transform);

        this._rewardCard.SetReward(rewardData);
    }
}
