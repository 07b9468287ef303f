/*
 * Grid cell for one equippable accessory in the selection popup. It shows the card, stat list and
 * name for the accessory ID in its cell data. An Equip event sends an equip request for the
 * character and slot carried in that data. When the request succeeds, the handler broadcasts
 * updates for user data, the swapped accessories and the character, then closes the selection
 * popup and shows a confirmation. The card and stat views are created only on first use and are
 * reused when the cell is refilled.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessorySelectCell : GridCellBase {
    public CharacterAccessoryCard prefabAccessoryCard;
    public CharacterAccessoryStatInfo prefabAccessoryStat;

    public Transform pivotAccessoryCard;
    public Transform pivotAccessoryStat;

    public UILabel labelName;

    CharacterAccessoryCard _loadedAccessoryCard = null;
    CharacterAccessoryStatInfo _loadedAccessoryStat = null;

    private CharacterAccessorySelectCellData _cellData;
    private uint _unEquipAccID;

    /// <summary>
    /// Each child view is instantiated only when it is missing, so repeated UpdateCellData calls on
    /// a recycled cell reuse the same objects.
    /// </summary>
    private void _InitPrefab()
    {
        if(_loadedAccessoryCard == null)
        {
            _loadedAccessoryCard = PluginUtil.Instantiate<CharacterAccessoryCard>(prefabAccessoryCard, pivotAccessoryCard);
        }

        if (_loadedAccessoryStat == null)
        {
            _loadedAccessoryStat = PluginUtil.Instantiate<CharacterAccessoryStatInfo>(prefabAccessoryStat, pivotAccessoryStat);
        }
    }
    protected override void UpdateCellData(object data)
    {
        _InitPrefab();

        // Expects the CharacterAccessorySelectCellData that CharacterAccessorySelectGrid builds,
        // which holds the shared slot request and this cell's accessory ID.
        _cellData = data as CharacterAccessorySelectCellData;

        _loadedAccessoryCard.UpdateMyAccessoryCard(_cellData.accessoryID, true);
        _loadedAccessoryStat.UpdateCharacterAccessoryStat(_cellData.accessoryID, true);

        // The name is read from the master record that the card loaded, so this line must run
        // after UpdateMyAccessoryCard.
        labelName.text = _loadedAccessoryCard.MasterAccessory.GetAccessoryName();
    }

    public override void ProcessGridCellEvent(GridCellEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridCellEvent.Equip:
                _SendAccEquip();
                break;
        }
    }

    public void OnCellClick()
    {
        grid.ProcessGridBaseEvent(this, GridBaseEvent.Select);

    }

    void _SendAccEquip()
    {
        var characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(_cellData.selectData.characterID);
        // Reads whatever is in the target slot before the request goes out, so the success handler
        // can also refresh the accessory being replaced; zero means the slot was empty.
        _unEquipAccID = characterInfo.GetEquippedAccessory(_cellData.selectData.slotNumber);

        WAS_EQUIP_ACC _packet = new WAS_EQUIP_ACC();
        _packet.reqData.character_master_id = _cellData.selectData.characterID;
        _packet.reqData.acc_slot_number = (uint)_cellData.selectData.slotNumber;
        _packet.reqData.acc_master_id = _cellData.accessoryID;

        // Runs only on a successful reply. It refreshes user data first, then the old and new
        // accessories, the character and attack power, and only then closes the popup.
        _packet.resWasDataSuccessFn += (_rawPacket) =>
        {
            RadioStation.UserDataUpdated();
            if (_unEquipAccID != 0)
            {
                RadioStation.AccessoryUpdate(_unEquipAccID);
            }
            RadioStation.AccessoryUpdate(_cellData.accessoryID);
            RadioStation.SpecifiedCharacterUpdate(_cellData.selectData.characterID);
            RadioStation.MyATKChanged();
            PopupManager.Close<CharacterAccessorySelectPopup>();

            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Accessory_Equipped"), SimpleInfoPopupData.SimpleInfoType.Info);
        };
        _packet.Send(true);
    }
}
