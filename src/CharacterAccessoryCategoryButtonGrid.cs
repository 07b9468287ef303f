/*
 * On Awake, creates one category button per shop character entry. The buttons then act as a radio
 * group: the chosen button is disabled and loads that character's accessories into the list, while
 * all others are enabled. Each time the grid is enabled, the first button is selected again.
 */
using System.Collections.Generic;
using System.Linq;
using MasterData;

using UnityEngine;

public class CharacterAccessoryCategoryButtonGrid : GridBase
{
    public CharacterAccessoryList accessoryList;

    private List<CharacterAccessoryCategoryButtonCell> categoryCellList = new List<CharacterAccessoryCategoryButtonCell>();

    void Awake()
    {
        CharacterAccessoryCategoryButtonCellData[] datas = MasterTable.Instance.master_shop_character.Select(x => new CharacterAccessoryCategoryButtonCellData(x.CharacterID_TCharacter_CharacterID, this)).ToArray();
        this.AddCells(datas);

        // Keeps a typed copy of the cells, in master table order, for selection handling.
        for (int loop = 0; loop < cellList.Count; ++loop)
        {
            categoryCellList.Add(cellList[loop] as CharacterAccessoryCategoryButtonCell);
        }
    }

    void OnEnable()
    {
        OnSelectDefaultAccessoryButton();
    }

    public void OnSelectDefaultAccessoryButton()
    {
        // The first entry in master table order is the default category.
        OnClickAccessoryCategoryButton(categoryCellList[0]);
    }

    #region UI Event Handler
    /// <summary>
    /// A disabled button marks the current selection; every other button is re-enabled on each
    /// click.
    /// </summary>
    public void OnClickAccessoryCategoryButton(CharacterAccessoryCategoryButtonCell selectedCell)
    {
        for (int loop = 0; loop < categoryCellList.Count; ++loop)
        {
            if (selectedCell == categoryCellList[loop])
            {
                categoryCellList[loop].ButtonEnable(false);
                accessoryList.UpdateList(categoryCellList[loop].CharacterCategory);
            }
            else
            {
                categoryCellList[loop].ButtonEnable(true);
            }
        }
    }
    #endregion	// UI Event Handler
}
