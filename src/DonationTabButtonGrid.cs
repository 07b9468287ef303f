/*
 * Builds one tab cell per donation category and keeps at most one matching DonationList active.
 * Awake creates the tabs, Init selects the first, and each tab press goes through OnSelectTab,
 * which swaps the active list. OnUpdateList and Donate pass on to the active list, and do nothing
 * before a tab has been selected.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Singleton;
using MAFIA.Family;

public class DonationTabButtonGrid : GridBase
{
    public ObjectSelector listSelector;

    List<DonationTabButtonGridCell> _tabCellList = new List<DonationTabButtonGridCell>();
    DonationList _prevList;

    public override void Awake()
    {
        base.Awake();
        // None and Count are skipped; the remaining values become tabs in the order Enum.GetValues
        // returns them.
        AddCells(System.Enum.GetValues(typeof(DonationCategory)).Cast<DonationCategory>().Where(v => v != DonationCategory.None && v != DonationCategory.Count).Select(v => new DonationTabButtonGridCellData(v, this)).ToArray());
        for(int i = 0, max = this.cellList.Count; i < max; i++)
        {
            _tabCellList.Add(cellList[i] as DonationTabButtonGridCell);
        }
    }

    public void Init()
    {
        if(0 < _tabCellList.Count)
        {
            OnSelectTab(_tabCellList[0]);
        }
    }

    public void OnUpdateList()
    {
        if(null != _prevList)
        {
            _prevList.OutDateDonationList();
        }
    }

    public void OnSelectTab(DonationTabButtonGridCell selectedCell)
    {
        for(int i = 0, max = _tabCellList.Count; i < max; i++)
        {
            if(selectedCell == _tabCellList[i])
            {
                _tabCellList[i].ButtonEnable(false);
            }
            else
            {
                _tabCellList[i].ButtonEnable(true);
            }
        }

        if(null != _prevList)
        {
            // The old list is cleared before the swap so its entries do not remain.
            _prevList.ClearDonationInfo();
        }
        // The category's integer value is the selector index, so the selector's entries must line
        // up with the enum values.
        _prevList = listSelector.Select<DonationList>((int)selectedCell.Category);
        if(null != _prevList)
        {
            _prevList.InitDonationList();
        }
    }

    public void Donate()
    {
        if(null != _prevList)
        {
            _prevList.Donate();
        }
    }
}
