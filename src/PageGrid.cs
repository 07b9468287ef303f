/*
 * Builds one indicator cell per page through the GridBase cell helpers and highlights the cell at
 * the current index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGrid : GridBase {
    List<PageGridCell> pageCells = new List<PageGridCell>();

    public void Init(int count)
    {
        // Every page generated from a bare count starts unlocked.
        PageGridCellData[] dataArray = new PageGridCellData[count];
        for(int i = 0; i < dataArray.Length; ++i) {
            dataArray[i] = new PageGridCellData(false);
        }

        Init(dataArray);
    }

    public void Init(PageGridCellData[] datas)
    {
        ClearChilds();
        AddCells(datas);

        pageCells.Clear();
        for(int i = 0; i < cellList.Count; ++i) {
            pageCells.Add(cellList[i] as PageGridCell);
        }
    }

    public void UpdateCurrentCell(int currentCell)
    {
        for(int i = 0; i < pageCells.Count; ++i) {
            // Only the cell whose index equals currentCell is marked current; an out-of-range
            // index leaves all cells plain.
            pageCells[i].UpdateIndicator(currentCell == i);
        }
    }
}
