/*
 * Fills a reward icon and an optional amount label from the master reward entry for a type pair.
 * An unknown pair shows the default texture and error text instead.
 */
using UnityEngine;

public class RewardInfoForQuestCell : MonoBehaviour {
    public UITexture rewardIcon;
    public UILabel labelAmount;
    
    public void SetReward(uint type1, uint type2, uint amount)
    {
        MasterData.MasterRewardTable masterRewardInfo = MasterTable.Instance.GetMasterRewardInfo(type1, type2);
        if (masterRewardInfo == null)
        {
            rewardIcon.mainTexture = Singleton.Singleton<ResourceManager>.Instance.GetDefaultTexture();
            if (labelAmount != null)
            {
                labelAmount.text = "Invalid Reward";
            }

            MafiaDebug.Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", type1, type2, amount);
            return;
        }
        rewardIcon.mainTexture = masterRewardInfo.GetRewardIcon();
        if (labelAmount != null)
        {
            // N0 groups thousands, so 12000 shows as name x 12,000 under an English culture.
            labelAmount.text = string.Format("{0} x {1:N0}", masterRewardInfo.GetRewardName(), amount);
        }
    }
}
