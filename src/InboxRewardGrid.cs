/*
 * Shows up to six reward rows: gun cards, gems, gold, DM, experience and fame. A row is visible
 * only when its count is positive, and the grid is repositioned afterwards.
 */
using LitJson;
using UnityEngine;

public class InboxRewardGrid : MonoBehaviour
{
    public UIGrid rewardGrid;

    public GameObject gunCardReward;
    public UILabel gunCardCountLabel;

    public GameObject gemReward;
    public UILabel gemCountLabel;

    public GameObject goldReward;
    public UILabel goldCountLabel;

    public GameObject dirtyMoenyReward;
    public UILabel dirtyMoenyCountLabel;

    public GameObject expReward;
    public UILabel expCountLabel;

    public GameObject fameReward;
    public UILabel fameCountLabel;

    /// <summary>
    /// Each label is written even when its row is hidden. Visible rows show the count through
    /// Code_Multiply_Value with N0 formatting, so 25000 gold becomes "25,000" under an English
    /// culture.
    /// </summary>
    public void UpdateUI(uint gunCardCount, uint gemCount, uint goldCount, uint dmCount, uint expCount, uint fameCount)
    {
        gunCardReward.SetActive(0 < gunCardCount);
        gunCardCountLabel.text = Localization.Format("Code_Multiply_Value", gunCardCount.ToString("N0"));

        gemReward.SetActive(0 < gemCount);
        gemCountLabel.text = Localization.Format("Code_Multiply_Value", gemCount.ToString("N0"));

        goldReward.SetActive(0 < goldCount);
        goldCountLabel.text = Localization.Format("Code_Multiply_Value", goldCount.ToString("N0"));

        dirtyMoenyReward.SetActive(0 < dmCount);
        dirtyMoenyCountLabel.text = Localization.Format("Code_Multiply_Value", dmCount.ToString("N0"));

        expReward.SetActive(0 < expCount);
        expCountLabel.text = Localization.Format("Code_Multiply_Value", expCount.ToString("N0"));

        fameReward.SetActive(0 < fameCount);
        fameCountLabel.text = Localization.Format("Code_Multiply_Value", fameCount.ToString("N0"));

        // Repositioning after all rows are toggled closes the gaps left by hidden rows.
        rewardGrid.Reposition();
    }
}
