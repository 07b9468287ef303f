/*
 * Drives the three accessory slots of one character. UpdateAccessory reads the character from
 * local user data and sets each slot to locked, empty or equipped. It runs again whenever a
 * SpecifiedCharacterUpdate broadcast names the current character, as the equip success handler
 * does. A click either moves the selection frame in select mode, or else opens a warning for a
 * locked slot, the selection popup for an empty one, or the info popup for a filled one.
 * SetCharacter must run before UpdateAccessory so that the right character is read.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessorySlotList : MonoBehaviour {
    public CharacterAccessorySlot slot1;
    public CharacterAccessorySlot slot2;
    public CharacterAccessorySlot slot3;
    public GameObject objectSelect;

    /// <summary>
    /// Stays zero until SetCharacter is called, and broadcasts are matched against it.
    /// </summary>
    uint currentCharacterID;

    CharacterAccessorySlotNumber _selectedSlot;

    bool slotSelectMode = false;

    public CharacterAccessorySlotNumber SelectedSlot
    {
        get { return _selectedSlot; }
    }

    void Awake()
    {
        objectSelect.SetActive(false);

        // The handler stays subscribed for the component's lifetime and is removed in OnDestroy,
        // so the broadcaster does not keep calling a destroyed object.
        RadioStation.OnSpecifiedCharacterUpdate += CharacterUpdated;
    }

    void OnDestroy()
    {
        RadioStation.OnSpecifiedCharacterUpdate -= CharacterUpdated;
    }

    void CharacterUpdated(uint characterID)
    {
        if (currentCharacterID == characterID)
        {
            UpdateAccessory();
        }
    }

    /// <summary>
    /// Maps the enum to its serialized slot. Any other value returns null, which callers log before
    /// returning.
    /// </summary>
    CharacterAccessorySlot _GetAccessorySlot(CharacterAccessorySlotNumber slotNum)
    {
        switch (slotNum)
        {
            case CharacterAccessorySlotNumber.Slot1:
                return slot1;
            case CharacterAccessorySlotNumber.Slot2:
                return slot2;
            case CharacterAccessorySlotNumber.Slot3:
                return slot3;
        }

        return null;
    }

    void _UpdateSlot(CharacterAccessorySlotNumber slotNumber, WASObject_CharacterInfo characterInfo)
    {
        var slot = _GetAccessorySlot(slotNumber);
        if (slot == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Accessory Slot {0}", slotNumber);
            return;
        }

        // A locked slot shows the lock overlay, and the equipped ID is not read for it.
        if (characterInfo.IsLockedSlot(slotNumber))
        {
            slot.SetLock();
        }
        else
        {
            slot.SetAccessoryID(characterInfo.GetEquippedAccessory(slotNumber));
        }
    }

    public void SetCharacter(uint characterID)
    {
        currentCharacterID = characterID;
    }

    public void UpdateAccessory()
    {
        var characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(currentCharacterID); 
        _UpdateSlot(CharacterAccessorySlotNumber.Slot1, characterInfo);
        _UpdateSlot(CharacterAccessorySlotNumber.Slot2, characterInfo);
        _UpdateSlot(CharacterAccessorySlotNumber.Slot3, characterInfo);
    }

    public void SetSelectSlotMode(bool select)
    {
        slotSelectMode = select;

        if (slotSelectMode)
        {
            objectSelect.SetActive(true);
            // Entering select mode always tries Slot1 first. If Slot1 is locked, _SelectSlot
            // returns early and the frame stays where it was.
            _SelectSlot(CharacterAccessorySlotNumber.Slot1);
        }
        else
        {
            objectSelect.SetActive(false);
        }

        // Each slot receives the flag so its own highlight can also reflect its lock state.
        slot1.SetSelectMode(slotSelectMode);
        slot2.SetSelectMode(slotSelectMode);
        slot3.SetSelectMode(slotSelectMode);
    }

    void _SelectSlot(CharacterAccessorySlotNumber slotNumber)
    {
        var slot = _GetAccessorySlot(slotNumber);

        if (slot == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Add On Slot {0}", slotNumber);
            return;
        }

        // Locked slots cannot be selected, so _selectedSlot keeps its previous value.
        if (slot.IsLock)
        {
            return;
        }

        objectSelect.transform.localPosition = slot.transform.localPosition;
        _selectedSlot = slotNumber;
    }

    void _OnClickSlot(CharacterAccessorySlotNumber slotNumber)
    {
        if (slotSelectMode)
        {
            _SelectSlot(slotNumber);
        }
        else
        {
            var characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(currentCharacterID);
            if (_GetAccessorySlot(slotNumber).IsLock)
            {
                // The unlock level comes from this character's master slot data. For example,
                // Slot2 with an unlock level of 10 shows the character's name and 10 in the
                // warning.
                var masterSlot = MasterTable.Instance.GetMasterAccessorySlot(currentCharacterID);
                if (masterSlot == null)
                {
                    MafiaDebug.Debug.LogErrorFormat("Invalid Accessory Slot Info {0}:character", currentCharacterID);
                }
                else
                {
                    SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Acc_Slot_Unlock", characterInfo.Master.Local_Name, masterSlot.GetUnlockLevel(slotNumber)), SimpleInfoPopupData.SimpleInfoType.Warning);
                }
                return;
            }

            var acce = characterInfo.GetEquippedAccessory(slotNumber);
            // An empty slot (0) opens the selection popup with accessory 0, and a filled slot
            // opens the info popup for the equipped accessory.
            if (acce == 0)
            {
                PopupManager.Open<CharacterAccessorySelectPopup>(new CharacterAccessoryEquipData(currentCharacterID, slotNumber, 0));
            }
            else
            {
                PopupManager.Open<CharacterAccessoryInfoPopup>(new CharacterAccessoryEquipData(currentCharacterID, slotNumber, acce));
            }
        }
    }

    public void OnClickSlot1()
    {
        _OnClickSlot(CharacterAccessorySlotNumber.Slot1);
    }

    public void OnClickSlot2()
    {
        _OnClickSlot(CharacterAccessorySlotNumber.Slot2);
    }

    public void OnClickSlot3()
    {
        _OnClickSlot(CharacterAccessorySlotNumber.Slot3);
    }
}
