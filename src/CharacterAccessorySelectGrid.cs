/*
 * Lists the accessories that can go into one character slot and tracks which cell is selected. The
 * list is rebuilt from local user data each time a slot request arrives. Selecting a cell moves a
 * highlight object under it and enables the equip button. The button forwards an Equip event to
 * the selected cell, which sends the request.
 */
using UnityEngine;
using System.Linq;

public class CharacterAccessorySelectCellData
{
    public CharacterAccessoryEquipData selectData;
    public uint accessoryID;
    public CharacterAccessorySelectCellData(CharacterAccessoryEquipData select, uint accID)
    {
        this.selectData = select;
        this.accessoryID = accID;
    }
}

public class CharacterAccessorySelectGrid : GridBase {
    public UIButton buttonEquip;
    public GameObject objectSelect;
    GridCellBase _selectedCell = null;

    public void UpdateAccessoryList(CharacterAccessoryEquipData selectData)
    {
        // The selection is cleared before the cells are destroyed. This moves the highlight back
        // under the panel, so it is not removed along with a child cell, and disables the equip
        // button.
        SelectCell(null);
        ClearChilds();

        // Keeps only this character's accessories that are not equipped. Each cell gets the same
        // slot request plus its own accessory ID.
        var accessorys = Singleton.Singleton<LocalUserData>.Instance.acc.Where(x => x.acc_character_master_id == selectData.characterID && !x.IsEquipped).Select(x => new CharacterAccessorySelectCellData(selectData, x.acc_master_id)).ToArray();

        AddCells(accessorys); 
    }

    void SelectCell(GridCellBase cell)
    {
        if (cell == null)
        {
            buttonEquip.isEnabled = false;
            PluginUtil.AttachGameObject(objectSelect.transform, Panel.transform);
            objectSelect.SetActive(false);
        }
        else
        {
            buttonEquip.isEnabled = true;
            PluginUtil.AttachGameObject(objectSelect.transform, cell.transform);
            objectSelect.SetActive(true);
        }

        _selectedCell = cell;
    }

    public override void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridBaseEvent.Select:
                SelectCell(cell);
                break;
        }
    }

    public void OnAccessoryEquip()
    {
        _selectedCell.ProcessGridCellEvent(GridCellEvent.Equip);
    }
}
