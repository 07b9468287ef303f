/*
 * One row of the talent tree. It resets and sets up its talent button from the cell data, shows
 * the points needed to unlock the row, and greys the row out while the page total is below that
 * need.
 */
using UnityEngine;

public class CharacterTalentGridCell : GridCellBase
{
    public CharacterTalentGridCellButton cellButtons;
    public UILabel labelNeedPoint;
    public GameObject objectDisable;

    [HideInInspector]
    public CharacterTalentGridCellData _cellData;

    private CharacterTalentGrid talentGrid;

    protected override void UpdateCellData(object data)
    {
        // The grid is looked up once and passed to the button, so the button can register with it
        // and report clicks.
        if (this.talentGrid == null)
        {
            this.talentGrid = this.grid as CharacterTalentGrid;
        }

        _cellData = data as CharacterTalentGridCellData;
        // Data with no master talent leaves the cell unchanged.
        if (_cellData == null || _cellData.masterTalent == null)
            return;

        InitCell();
        UpdateCellButton();
        labelNeedPoint.text = _cellData.masterTalent.NeedPoint.ToString();
    }

    private void InitCell()
    {
        cellButtons.DisableTalent();
    }

    private void UpdateCellButton()
    {
        cellButtons.InitTalent(_cellData.masterTalent, _cellData.talentPage, this.talentGrid);
    }

    private void EnableTalentRow(bool enable)
    {
        objectDisable.SetActive(!enable);
        cellButtons.EnableTalentRow(enable);
    }

    public void UpdateCurrentPoint(uint point)
    {
        // The row unlocks once the total reaches NeedPoint; for example, NeedPoint 10 with 9
        // points placed keeps the row disabled.
        EnableTalentRow(_cellData.masterTalent.NeedPoint <= point);
    }
}
