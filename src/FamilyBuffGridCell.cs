/*
 * Grid cell showing a family buff's icon, description and bonus. It can pop in from zero scale
 * after the entry's delay.
 */
using System.Collections;
using MasterData;
using UnityEngine;

public class FamilyBuffGridCell : GridCellBase
{
    public GameObject   cellPivot;
    public UISprite     buffIcon;
    public UILabel      buffTarget;
    public UILabel      buffRate;


    protected override void UpdateCellData(object data)
    {
        FamilyBuffCellData cellData = data as FamilyBuffCellData;

        buffIcon.spriteName = cellData.masterInfo.Icon;
        buffTarget.text = cellData.masterInfo.Desc;
        buffRate.text = "+" + cellData.masterInfo.Value.ToString();

        // A Percentage of 1 marks a percent bonus; for example, Value 5 shows "+5%".
        if (cellData.masterInfo.Percentage == 1)
        {
            buffRate.text += "%";
        }
        // A delay of zero or more scales the cell from nothing to full size over 0.2 s. Cancelling
        // first stops an earlier pop on a reused cell.
        if (0 <= cellData.delay)
        {
            cellPivot.transform.localScale = Vector3.zero;

            Hashtable optional = new Hashtable();
            optional.Add("delay", cellData.delay);
            optional.Add("ease", LeanTweenType.easeOutBack);
            optional.Add("useEstimatedTime", true);

            LeanTween.cancel(cellPivot.gameObject);
            LeanTween.scale(cellPivot.gameObject, Vector3.one, 0.2f, optional);
        }
    }
}
