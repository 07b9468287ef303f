/*
 * Guarantee panel that shows a common-only notice instead of the guarantee grid when both counts
 * are zero. Any other counts go to the BoxGuarantee handling.
 */
using UnityEngine;
using MasterData;

public class GuaranteedRewardUI : BoxGuarantee
{
    public GameObject onlyCommon;

    public override void UpdateGuaranteeInfo(uint epicCount, uint rareCount)
    {
        // The counts are unsigned, so this branch runs only when both are exactly 0.
        if (0 >= epicCount && 0 >= rareCount)
        {
            onlyCommon.SetActive(true);
            guaranteeGrid.gameObject.SetActive(false);
        }
        else
        {
            onlyCommon.SetActive(false);
            base.UpdateGuaranteeInfo(epicCount, rareCount);
        }
    }
}
