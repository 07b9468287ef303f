/*
 * Grid cell for one skill line of an accessory. It shows the effect name, greys it out with an
 * unlock level while the skill is inactive, and opens a tooltip with the effect description on
 * demand. Owned accessories use their own master data, and accessories not found locally use the
 * level-1 master row.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryStatInfoCell : GridCellBase {

    public UILabel labelName;
    public UILabel labelUnLockLevel;
    public GameObject objectLock;

    public Color colorLock;
    public Color colorUnLock;

    CharacterAccessoryStatInfoCellData _cellData;
    MasterAcc _currentMasterAcc;

    protected override void UpdateCellData(object data)
    {
        _cellData = data as CharacterAccessoryStatInfoCellData;

        _UpdateCell();
    }

    void _UpdateCell()
    {
        var localAcc = Singleton.Singleton<LocalUserData>.Instance.GetCharacterAccessory(_cellData.accessoryID);
        if (localAcc == null)
        {
            // The accessory is not in local data, so the level-1 master row is used for display.
            _currentMasterAcc = MasterTable.Instance.GetMasterAccessory(_cellData.accessoryID, 1);
        }
        else
        {
            _currentMasterAcc = localAcc.MasterData;
        }
        labelName.text = _currentMasterAcc.GetEffectName(_cellData.skillNumber);

        var _skill = _currentMasterAcc.GetSkillIndex(_cellData.skillNumber);
        // A missing skill hides the whole cell, so an accessory with fewer skills shows fewer
        // lines.
        if (_skill == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // The skill shows as locked when its unlock level is above the accessory level, and always
        // when the card is not the player's own. For example, unlock level 10 on a level 5
        // accessory shows the lock and the label for level 10.
        if (_skill.unlockLevel > _currentMasterAcc.Level || !_cellData.IsMyCard)
        {
            labelName.color = colorLock;
            objectLock.SetActive(true);
            labelUnLockLevel.text = Localization.Format("Code_Level", _skill.unlockLevel);
        }
        else
        {
            labelName.color = colorUnLock;
            objectLock.SetActive(false);
        }
    }

    public void OnShowToolTip()
    {
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(_currentMasterAcc.GetEffectDesc(_cellData.skillNumber),
           this.transform.position, NGUIText.Alignment.Center));
    }

    public void OnHideToolTip()
    {
        PopupManager.Close<TooltipPopup>();
    }
}
