/*
 * Fills a box-reward panel from one master challenge reward box record. Init passes the six reward
 * counts to the reward grid and the epic and rare guarantee counts to the guarantee panel. The
 * guarantee panel is visible only between a PressGauranteeInfo call and the next
 * ReleaseGauranteeInfo call.
 */
using UnityEngine;

public class BoxRewardCellData
{
    public uint type1 = 0;
    public uint type2 = 0;
    public uint amount = 0;

    public BoxRewardCellData(uint t1, uint t2, uint a)
    {
        type1 = t1;
        type2 = t2;
        amount = a;
    }
}

public class BoxRewardUI : MonoBehaviour
{
    public InboxRewardGrid rewardGrid;
    public GuaranteedRewardUI gauranteeUI;

    public void Init(MasterData.MasterChallengeRewardBox boxInfo)
    {
        rewardGrid.UpdateUI(boxInfo.RewardGunCount, boxInfo.Gem, boxInfo.Gold, boxInfo.DM, boxInfo.Exp, boxInfo.Fame);
        gauranteeUI.UpdateGuaranteeInfo(boxInfo.GuaranteeEpicGunCount, boxInfo.GuaranteeRareGunCount);

        // Init ends by hiding the guarantee panel, so a refreshed box always starts with it
        // closed, even if it was left open.
        ReleaseGauranteeInfo();
    }

    public void PressGauranteeInfo()
    {
        gauranteeUI.gameObject.SetActive(true);
    }

    public void ReleaseGauranteeInfo()
    {
        gauranteeUI.gameObject.SetActive(false);
    }
}
