/*
 * Switches a character screen between a costume panel and an accessory slot list. The slot list is
 * instantiated once, in Awake. SetCharacterID then loads the character from local user data and
 * opens the costume view. When local data has no entry for the character, it hides the costume
 * panel and shows the bare character by ID.
 */
using UnityEngine;
using MasterData;

public class CharacterCostumeAndAccessoryUI : MonoBehaviour {

    public CharacterCostume costume;
    public CharacterAccessorySlotList prefabAccessorySlotList;
    public Transform pivotAccessorySlot;

    CharacterAccessorySlotList loadedAccessorySlotList;

    uint currentCharacterID;

    void Awake()
    {
        _InitAccessoryPrefab();
    }

    public void SetCharacterID(uint characterID, bool isMine)
    {
        currentCharacterID = characterID;

        var characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(currentCharacterID);
        if(characterInfo != null)
        {
            costume.SetCharacter(characterInfo);

            // A character found in local data starts on the costume tab.
            OnClickCostume();
        }
        else
        {
            // charcterIDだった場合の処理
            costume.gameObject.SetActive(false);
            costume.SetCharacter(currentCharacterID);
        }
    }

    public void HideCostumeOrAccessory()
    {
        costume.gameObject.SetActive(false);
        loadedAccessorySlotList.gameObject.SetActive(false);
    }

    public void OnClickCostume()
    {
        costume.gameObject.SetActive(true);
        costume.UpdateCostumeList();
        loadedAccessorySlotList.gameObject.SetActive(false);
    }

    public void OnClickAccessory()
    {
        // Reloads the costume state from local data before hiding it, then shows the slot list and
        // redraws its three slots.
        costume.UpdateCharacter(Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(currentCharacterID));
        costume.gameObject.SetActive(false);
        loadedAccessorySlotList.gameObject.SetActive(true);
        loadedAccessorySlotList.UpdateAccessory();
    }

    void _InitAccessoryPrefab()
    {
        if(loadedAccessorySlotList == null)
        {
            loadedAccessorySlotList = PluginUtil.Instantiate<CharacterAccessorySlotList>(prefabAccessorySlotList, pivotAccessorySlot);
        }
    }
}
