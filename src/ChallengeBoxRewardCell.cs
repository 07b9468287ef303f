/// <summary>
/// Grid cell for one challenge reward box. UpdateCellData takes a ChallengeBoxRewardCellData, shows
/// its description, builds the box model from the reward's BoxIndex, and fills the box contents
/// from the master reward box that RewardBoxID points to.
/// </summary>
public class ChallengeBoxRewardCell : GridCellBase
{
    public UILabel descLabel;
    public BoxRewardUI rewardList;
    public PrefabGachaBoxMaker prefabBoxMaker;

    protected override void UpdateCellData( object data )
    {
        // Data of any other type is ignored, and the cell keeps its previous contents.
        ChallengeBoxRewardCellData userData = data as ChallengeBoxRewardCellData;
        if ( userData != null )
        {
            descLabel.text = userData.desc;
            prefabBoxMaker.Instance.CreateGachaBox(DefsBox.BoxType.ChallengeBox, userData.rewardInfo.BoxIndex);

            // The box model is created before this lookup. If the master box is missing, the model
            // still appears but the reward list keeps its old contents.
            MasterData.MasterChallengeRewardBox masterChallengeBoxInfo = MasterTable.Instance.GetMasterChallengeRewardBox(userData.rewardInfo.RewardBoxID);
            if ( masterChallengeBoxInfo != null )
            {
                rewardList.Init(masterChallengeBoxInfo);
            }
        }
    }
}

/// <summary>
/// Pairs a master challenge reward with the caption shown above its box in the grid.
/// </summary>
public class ChallengeBoxRewardCellData
{
    public string desc;
    public MasterData.MasterChallengeReward rewardInfo;

    public ChallengeBoxRewardCellData(MasterData.MasterChallengeReward reward, string dsc)
    {
        rewardInfo = reward;
        desc = dsc;
    }
}
