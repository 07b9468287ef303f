/*
 * A grid cell that shows one character's name as a category button and forwards its click to the
 * category grid that owns it, which sets enabled states.
 */
using DefsInterface;
using UnityEngine;

public class CharacterAccessoryCategoryButtonCell : GridCellBase
{
    public UILabel labelCategoryName;
    public UIButton buttonCategory;

    private CharacterAccessoryCategoryButtonCellData _cellData;

    public uint CharacterCategory { get { return _cellData.CharacterID; } }

    protected override void UpdateCellData(object data)
    {
        _cellData = data as CharacterAccessoryCategoryButtonCellData;
        // The name comes from the level-1 master entry, and every data update re-enables the
        // button.
        labelCategoryName.text = MasterTable.Instance.GetMasterCharacterInfo(_cellData.CharacterID, 1).Local_Name;
        ButtonEnable(true);
    }

    public void ButtonEnable(bool value)
    {
        buttonCategory.isEnabled = value;
    }

    #region UI Event Handler
    public void OnClickCellButton()
    {
        _cellData.CategoryGrid.OnClickAccessoryCategoryButton(this);
    }
    #endregion	// UI Event Handler
}
