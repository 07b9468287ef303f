/*
 * Shows the single largest bonus reward of a challenge: the win count that earns it, its icon and
 * name, and either its amount or a collected mark. The raw-number overload wraps its arguments in
 * a BaseReward and delegates to the BaseReward overload, which keeps that reward in _curReward.
 */
using UnityEngine;
using MasterData;

public class ChallengeFinalRewardUI : MonoBehaviour
{
    public UILabel winLabel;
    public UITexture rewardTexture;
    public UILabel rewardName;
    public UILabel rewardAmount;
    public GameObject checkObject;

    private MasterData.BaseReward _curReward = null;

    public void UpdateUI(uint win, uint type1, uint type2, uint amount, bool colleced)
    {
        // type1 is cast to DefsReward.RewardType, while type2 and amount are passed through
        // unchanged.
        UpdateUI(new MasterData.BaseReward((DefsReward.RewardType)type1, type2, amount), win, colleced);
    }

    public void UpdateUI(MasterData.BaseReward reward, uint win, bool collected)
    {
        _curReward = reward;
        winLabel.text = Localization.Format("CODE_WIN_CONDITION_Large", win);
        MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo(_curReward.type1, _curReward.type2);
        // For a type pair with no master record, the default texture and "Invalid Reward" are
        // shown, an error is logged, and the method returns. The amount label and check mark stay
        // as they were.
        if (rewardInfo == null)
        {
            rewardTexture.mainTexture = ResourceManager.Instance.GetDefaultTexture();
            if (rewardName != null)
            {
                rewardName.text = "Invalid Reward";
            }

            MafiaDebug.Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", _curReward.type1, _curReward.type2, _curReward.amount);
            return;
        }

        rewardTexture.mainTexture = rewardInfo.GetChallengeRewardIcon();
        rewardName.text = rewardInfo.GetRewardName();

        // Collected rewards are dimmed to 40% opacity. The amount label then shows the localized
        // collected text instead of a count.
        if (collected)
        {
            checkObject.SetActive(true);
            rewardTexture.alpha = 0.4f;
            rewardAmount.text = Localization.Get("Label_Challenge_getreward");
        }
        else
        {
            rewardTexture.alpha = 1.0f;
            checkObject.SetActive(false);
            rewardName.text = rewardInfo.GetRewardName();

            // A zero amount leaves the amount label with its previous text. For example, 1500 is
            // shown through Code_Multiply_Value formatted with N0 group separators.
            if (_curReward.amount> 0)
            {
                rewardAmount.text = Localization.Format("Code_Multiply_Value", _curReward.amount.ToString("N0"));
            }
        }
    }
}
