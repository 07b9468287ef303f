/*
 * Grid cell for choosing guns, built on GunListGridCell. After the base bind it reads
 * GunListGridSelectCellData and resets the count to 0. A click only forwards the cell to the
 * selection handler. SetSelectCount shows a "+N" label in multiple-select mode, or the select
 * marker in single-select mode.
 */
using UnityEngine;
using System;
using System.Collections;

public class GunListGridSelectCell : GunListGridCell
{
    public UILabel labelCount;
    public float timeCountDuaration;

    private int selectCount;
    private GunListGridSelectCellData _selectCellData = null;

    protected override void UpdateCellData(object data)
    {
        // The base bind runs first so _loadedPrefab exists before SetSelectCount uses it.
        base.UpdateCellData(data);
        _selectCellData = data as GunListGridSelectCellData;

        SetSelectCount(0);
    }

    public override void OnClickCell()
    {
        // Skips all base click behaviour: no popup, no clearing of siblings, no new-gun flag
        // update.
        _selectCellData.gunSelect.OnObjectSelected(this);
    }

    public void SetSelectCount(int count)
    {
        // 여러개 선택 가능
        if (_selectCellData.IsMultipleSelect)
        {
            if (objectSelect != null)
            {
                objectSelect.SetActive(false);
            }

            // The label ends up visible exactly when count is nonzero: 0 hides it here, and any
            // nonzero value turns it on again below. For example, count 3 shows "+3".
            labelCount.gameObject.SetActive(count != 0 && selectCount == count);
            
            selectCount = count;
            _loadedPrefab.SetAddCount(selectCount);

            if (selectCount != 0)
            {
                // N0 adds group separators, so 1200 becomes "+1,200" in cultures that use commas.
                // Inside this branch the ternary always takes selectCount.
                labelCount.text = string.Format("+{0:N0}", _selectCellData.IsMultipleSelect ? selectCount : 1);
                labelCount.gameObject.SetActive(true);
            }
        }
            // 한개만 선택 가능
        else
        {
            // In single mode the count only switches the marker; any nonzero value means selected.
            labelCount.gameObject.SetActive(false);

            if (objectSelect != null)
            {
                objectSelect.SetActive(count != 0 ? true : false);
            }
        }
    }

    /// <summary>
    /// Coroutine that shows the count label for timeCountDuaration seconds and then hides it.
    /// </summary>
    IEnumerator ShowCount()
    {
        labelCount.gameObject.SetActive(true);
        yield return new WaitForSeconds(timeCountDuaration);
        labelCount.gameObject.SetActive(false);
    }
    
    
};

public class GunListGridSelectCellData : GunListGridCellData
{
    public bool IsMultipleSelect;

    // For Renewal.
    public GunListGridSelectCellData(MasterData.WAS_GunInfo info, DefsInterface.ISelectObject<GunListGridCell> select, bool isMultiple = false, UInt32 sponIdx = 0) : base(info, select, sponIdx)
    {        
        IsMultipleSelect = isMultiple;
    }

    /// <summary>
    /// Cells built from master data are always single-select.
    /// </summary>
    public GunListGridSelectCellData(MasterData.MasterGunInfo masterInfo, DefsInterface.ISelectObject<GunListGridCell> select, bool isSimple) : base(masterInfo, select, isSimple)
    {   
        IsMultipleSelect = false;
    }
};
