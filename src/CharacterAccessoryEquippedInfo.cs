/*
 * Shows which character an accessory is equipped on, using its icon and, when the label exists,
 * its name. On request, it creates a slot list for that character once under a pivot and reuses
 * it; the pivot starts hidden and is shown or hidden by the event handlers.
 */
using UnityEngine;

using MasterData;
using MafiaDebug;

public class CharacterAccessoryEquippedInfo : MonoBehaviour
{
    public UITexture textureEquippedCharacter;
    public UILabel labelCharacterName;
    public CharacterAccessorySlotList prefabAccessorySlotList;
    public Transform pivotAccessorySlotList;

    private CharacterAccessorySlotList _loadedAccessorySlotList = null;
    private uint _characterID = 0;

    void Awake()
    {
        // Hidden until OnShowEquippedSlot is called.
        if (pivotAccessorySlotList != null)
        {
            pivotAccessorySlotList.gameObject.SetActive(false);
        }
    }

    public void UpdateEquippedCharacter(uint characterID)
    {
        // Stored so a later OnShowEquippedSlot uses the last character shown.
        _characterID = characterID;
        textureEquippedCharacter.gameObject.SetActive(true);

        MasterRewardTable rewardInfo = RewardUIManager.GetMasterRewardInfo((int)DefsReward.RewardType.CHARACTER, _characterID);
        textureEquippedCharacter.mainTexture = rewardInfo.GetRewardIcon();
        if (labelCharacterName != null)
        {
            labelCharacterName.text = rewardInfo.GetRewardName();
        }
    }

    public void HideEquippedCharacter()
    {
        textureEquippedCharacter.gameObject.SetActive(false);

        if (labelCharacterName != null)
        {
            labelCharacterName.text = string.Empty;
        }
    }

    #region UI Event Handler
    public void OnShowEquippedSlot()
    {
        // instantiate slot list
        if (_loadedAccessorySlotList == null)
        {
            // Created on first use only; each show reassigns the character and refreshes the
            // slots.
            _loadedAccessorySlotList = PluginUtil.Instantiate<CharacterAccessorySlotList>(prefabAccessorySlotList, pivotAccessorySlotList);
        }

        _loadedAccessorySlotList.SetCharacter(_characterID);
        _loadedAccessorySlotList.UpdateAccessory();

        pivotAccessorySlotList.gameObject.SetActive(true);
    }

    public void OnHideEquippedSlot()
    {
        pivotAccessorySlotList.gameObject.SetActive(false);
    }
    #endregion	// UI Event Handler
}
