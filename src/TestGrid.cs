/*
 * Builds grid cells from a TestGridData: UpdateUI stores the data and rebuilds, and OnEnable
 * rebuilds again if data was already set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGrid : GridBase 
{
	TestGridData gridData;

    void OnEnable () 
    {
        if (gridData != null)
        {
            _UpdateUI();
        }
    }
	
	public void UpdateUI (TestGridData data) 
    {
        gridData = data;
        _UpdateUI();
	}

	private List<object> _GetGridCellData () 
    {
        // ClearChilds runs before each rebuild, and then each string becomes one TestGridCellData.
        ClearChilds();
        List<object> result = new List<object>();
        foreach(string str in gridData.cellDatas)
        {
            TestGridCellData d = new TestGridCellData();
            d.labelText = str;
            result.Add(d);
        }
        return result;
    }

	void _UpdateUI () 
    {
        this.AddCells<object>(_GetGridCellData());
	}

}
