/*
 * Grid cell whose data must be a boxed bool, which shows or hides the front gauge object.
 */
using UnityEngine;

public class LeagueRewardBonusGaugeCell : GridCellBase
{
    public GameObject objectGaugeFront;

    protected override void UpdateCellData(object data)
    {
        bool isShowBonusUI = (bool)data;
        objectGaugeFront.SetActive(isShowBonusUI);
    }
}
