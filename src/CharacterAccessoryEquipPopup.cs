/*
 * Lets the user choose a slot for equipping an accessory to a character, then sends the equip
 * request. The accessory card, stat panel and slot list are created from prefabs once under their
 * pivots and reused on later opens. Each open fills them from a CharacterAccessoryEquipData. On a
 * successful response, OnClickEquip broadcasts updates for the user, the affected accessories, the
 * character and attack, closes the popup and shows a confirmation.
 */
using System;
using UnityEngine;

public class CharacterAccessoryEquipPopup : PopupBase
{
    public CharacterAccessoryCard prefabAccessoryCard;
    public CharacterAccessoryStatInfo prefabAccessoryStat;
    public CharacterAccessorySlotList prefabAccessorySlotList;
    public Transform pivotAccessoryCard;
    public Transform pivotAccessoryStat;
    public Transform pivotAccessorySlotList;
    public UITexture textureCharacterIcon;

    private CharacterAccessoryCard _loadedAccessoryCard;
    private CharacterAccessoryStatInfo _loadedAccessoryStat;
    private CharacterAccessorySlotList _loadedAccessorySlotList;
    private CharacterAccessoryEquipData _currentEquipData = null;
    private uint _unEquipAccID = 0;

    #region BaseMethod

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        _InitPrefab();
        // The data must be a CharacterAccessoryEquipData; the `as` cast gives null for any other
        // type, and the next line dereferences it.
        _currentEquipData = data as CharacterAccessoryEquipData;
        _loadedAccessoryCard.UpdateMyAccessoryCard(_currentEquipData.accessoryID, true);
        _loadedAccessoryStat.UpdateCharacterAccessoryStat(_currentEquipData.accessoryID, true);
        // The slot list and the icon use the character id from the accessory's master record, not
        // _currentEquipData.characterID.
        _loadedAccessorySlotList.SetCharacter(_loadedAccessoryCard.MasterAccessory.CharacterID_TCharacter_CharacterID);
        _loadedAccessorySlotList.UpdateAccessory();
        // Slot selection mode lets the user pick the slot that OnClickEquip reads through
        // SelectedSlot.
        _loadedAccessorySlotList.SetSelectSlotMode(true);
        textureCharacterIcon.mainTexture = RewardUIManager.GetRewardIconTexture(15u, _loadedAccessoryCard.MasterAccessory.CharacterID_TCharacter_CharacterID);
    }

    #endregion

    #region Methods

    private void _InitPrefab()
    {
        // Each widget is created only on the first open and reused on later opens.
        if (_loadedAccessoryCard == null)
            _loadedAccessoryCard = PluginUtil.Instantiate(prefabAccessoryCard, pivotAccessoryCard) as CharacterAccessoryCard;
        if (_loadedAccessoryStat == null)
            _loadedAccessoryStat = PluginUtil.Instantiate(prefabAccessoryStat, pivotAccessoryStat) as CharacterAccessoryStatInfo;
        if (_loadedAccessorySlotList == null)
            _loadedAccessorySlotList = PluginUtil.Instantiate(prefabAccessorySlotList, pivotAccessorySlotList) as CharacterAccessorySlotList;
    }

    #endregion

    #region UI Callbacks

    public void OnClickEquip()
    {
        MasterData.WASObject_CharacterInfo currentCharacterInfo = Singleton<LocalUserData>.Instance.GetCharacterInfo(_currentEquipData.characterID);
        // Reads the accessory currently in the chosen slot before sending. It is kept in a field
        // because the success callback runs later, and the callback treats 0 as an empty slot.
        _unEquipAccID = currentCharacterInfo.GetEquippedAccessory(_loadedAccessorySlotList.SelectedSlot);


        // 캐릭터 장비 보내기
        WAS_EQUIP_ACC accessoryEquipPacket = new WAS_EQUIP_ACC();
        accessoryEquipPacket.reqData.character_master_id = _currentEquipData.characterID;
        accessoryEquipPacket.reqData.acc_slot_number = (uint)_loadedAccessorySlotList.SelectedSlot;
        accessoryEquipPacket.reqData.acc_master_id = _currentEquipData.accessoryID;

        // The handler runs when the server answers, so it reads _unEquipAccID and
        // _currentEquipData as they are at that time.
        accessoryEquipPacket.resWasDataSuccessFn
         += (WASPacketBase _packet)
         =>
         {
             RadioStation.UserDataUpdated();
             // The replaced accessory is refreshed only when the slot held one.
             if (_unEquipAccID != 0) RadioStation.AccessoryUpdate(_unEquipAccID);
             RadioStation.AccessoryUpdate(_currentEquipData.accessoryID);
             RadioStation.SpecifiedCharacterUpdate(_currentEquipData.characterID);
             RadioStation.MyATKChanged();
             // popup : Accessory Equip Success
             PopupManager.Close<CharacterAccessoryEquipPopup>();
             SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Accessory_Equipped"), SimpleInfoPopupData.SimpleInfoType.Info);
         };

        accessoryEquipPacket.Send(true);

        // This runs right after sending, without waiting for the response.
        _loadedAccessoryCard.GetCurrentAccessory();
    }

    #endregion
}

/// <summary>
/// Carries the character id, slot and accessory id between the accessory equip, info and select
/// popups.
/// </summary>
public class CharacterAccessoryEquipData
{
    public uint characterID;
    public CharacterAccessorySlotNumber slotNumber;
    public uint accessoryID;

    /// <summary>
    /// accessoryID defaults to 0 when only the character and slot are known.
    /// </summary>
    public CharacterAccessoryEquipData(uint charID, CharacterAccessorySlotNumber slot, uint accID = 0)
    {
        characterID = charID;
        slotNumber = slot;
        accessoryID = accID;
    }
}
