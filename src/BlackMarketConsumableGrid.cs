/*
 * Each time the grid is enabled, it clears its cells and adds one cell per ClientSideItemType
 * value.
 */
using System.Linq;
using UnityEngine;
using MAFIA;


public class BlackMarketConsumableGrid : GridBase
{
    private void OnEnable()
    {
        this._UpdateUI();
    }

    private void _UpdateUI()
    {
        this.ClearChilds();
        this.AddCells(System.Enum.GetValues(typeof(ClientSideItemType)).Cast<object>().ToList());
    }
}
