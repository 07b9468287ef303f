/*
 * Draws one clickable row for a bonus reward: the win count that earns it, its icon and either its
 * amount or a collected mark. The click callback is stored on each update. OnSelectCell forwards
 * clicks only while the row is not marked collected.
 */
using System;
using UnityEngine;

public class ChallengeAdditionalRewardCell : MonoBehaviour
{
    public UISprite background;
    public UILabel winCondition;
    public GameObject checkObject;
    public UITexture rewardIcon;
    public UILabel labelDesc;

    private uint _winCondition = 0;
    public uint WinCondition
    {
        get { return _winCondition; }
    }

    private System.Action<ChallengeAdditionalRewardCell> onClick;

    /// <summary>
    /// Unpacks a ChallengeAdditionalRewardData built by ChallengeRewardUI, including its selection
    /// callback, into the full overload.
    /// </summary>
    public void UpdateUI( ChallengeAdditionalRewardData data, int height )
    {
        UpdateUI(data.win, data.type1, data.type2, data.amount, data.collected, height, data.clickCallback);
    }

    /// <summary>
    /// The win count and callback are stored before the reward lookup, so WinCondition and clicks
    /// still work when the reward record is missing. A later call replaces the previous callback,
    /// or clears it when none is given.
    /// </summary>
    public void UpdateUI(uint win, uint type1, uint type2, uint amount, bool collected, int height, System.Action<ChallengeAdditionalRewardCell> callback = null )
    {
        _winCondition = win;
        onClick = callback;

        background.height = height;
        winCondition.text = Localization.Format("CODE_WIN_CONDITION", win);

        MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo(type1, type2);
        // When there is no master reward for the type pair, the default texture and an error log
        // are shown and the method returns early. The alpha and the check mark keep whatever state
        // they had before.
        if (rewardInfo == null)
        {
            rewardIcon.mainTexture = ResourceManager.Instance.GetDefaultTexture();
            if (labelDesc != null)
            {
                labelDesc.text = "Invalid Reward";
            }
            
            MafiaDebug.Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", type1, type2, amount);
            return;
        }

        rewardIcon.mainTexture = rewardInfo.GetRewardIcon();
        if (collected)
        {
            checkObject.SetActive(true);
            // A collected reward is dimmed to 40% opacity. Its visible check object is also what
            // makes OnSelectCell ignore clicks.
            rewardIcon.alpha = 0.4f;
            labelDesc.text = Localization.Get("Label_Challenge_getreward");
        }
        else
        {
            rewardIcon.alpha = 1.0f;
            checkObject.SetActive(false);

            // With an amount of zero the description label is not written and keeps its previous
            // text.
            if (amount > 0)
            {
                labelDesc.text = Localization.Format("Code_Multiply_Value", amount.ToString("N0"));
            }
        }
    }

    public void OnSelectCell()
    {
        if (checkObject.activeSelf)
        {
            return;
        }

        if (onClick != null)
        {
            onClick.Invoke(this);
        }
    }
}
