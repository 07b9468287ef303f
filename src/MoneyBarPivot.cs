/*
 * Reports a money bar slot's size for layout, padded by blankSpace, and matches its MoneyBarType
 * to a reward currency.
 */
using UnityEngine;

public class MoneyBarPivot : MonoBehaviour {

    public MoneyBarType pivotType;
    public bool ignoreAutoAlign;
    public int blankSpace = 10;

    [HideInInspector]
    public int Pivot
    {
        get
        {
            // Fetched on every read, so the GameObject must carry a UIWidget.
            UIWidget widget = GetComponent<UIWidget>();

            // Half the width plus padding; for example, width 120 with blankSpace 10 gives 70.
            // Integer division drops the half pixel for odd widths.
            return blankSpace + widget.width / 2;
        }
    }

    [HideInInspector]
    public int Width
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();

            // Padding is added once; for example, width 120 with blankSpace 10 gives 130.
            return blankSpace + widget.width;
        }
    }

    [HideInInspector]
    public int Height
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();

            // Height has no padding.
            return widget.height;
        }
    }

    public bool IsSameCurrency( DefsReward.RewardType rewardType )
    {
        // Three pairs match: DM to DirtyMoney, GOLD to Gold, and GEM to Cash. Any other pair
        // returns false.
        if ( rewardType == DefsReward.RewardType.DM && pivotType == MoneyBarType.DirtyMoney )
            return true;

        if ( rewardType== DefsReward.RewardType.GOLD && pivotType == MoneyBarType.Gold )
            return true;

        if ( rewardType == DefsReward.RewardType.GEM && pivotType == MoneyBarType.Cash )
            return true;

        return false;
    }
}
