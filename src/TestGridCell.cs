/*
 * Grid cell that casts its incoming data to TestGridCellData and shows its labelText on the label.
 */
using UnityEngine;

public class TestGridCell : GridCellBase
{
    public UILabel label;
    TestGridCellData cellData;

    protected override void UpdateCellData (object data)
    {
        cellData = data as TestGridCellData;
        _UpdateUI();
    }

    void _UpdateUI ()
    {
        label.text = cellData.labelText;
    }
}
