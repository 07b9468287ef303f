/*
 * Shows one accessory slot in one of three states: locked, empty, or holding the card of the
 * equipped accessory. The lock state is stored only in the lock object's active flag. The select
 * highlight appears only when select mode is on and the slot is unlocked.
 */
using UnityEngine;

public class CharacterAccessorySlot : MonoBehaviour {

    public CharacterAccessoryCard prefabAccessoryCard;
    public GameObject obectLock;
    public GameObject objectSelect;

    CharacterAccessoryCard loadedAccessoryCard;

    bool _slotSelectMode = false;

    public bool IsLock
    {
        get
        {
            return obectLock.activeSelf;
        }
    }

    void Awake()
    {
        // The card is created once in Awake, so SetAccessoryID and SetLock can be called at any
        // point afterwards.
        loadedAccessoryCard = PluginUtil.Instantiate<CharacterAccessoryCard>(prefabAccessoryCard, this.transform);
    }

    public void SetAccessoryID(uint accID)
    {
        obectLock.SetActive(false);

        // An ID of zero means nothing is equipped, so the card is hidden instead of filled.
        if (accID == 0)
        {
            loadedAccessoryCard.gameObject.SetActive(false);
        }
        else
        {
            loadedAccessoryCard.gameObject.SetActive(true);
            loadedAccessoryCard.UpdateMyAccessoryCard(accID, true);
        }

        _UpdateUnlock();
    }

    public void SetLock()
    {
        obectLock.SetActive(true);
        loadedAccessoryCard.gameObject.SetActive(false);
        objectSelect.SetActive(false);
    }

    void _UpdateUnlock()
    {
        objectSelect.SetActive(_slotSelectMode && !obectLock.activeSelf);
    }

    public void SetSelectMode(bool slotSelectMode)
    {
        this._slotSelectMode = slotSelectMode;
        if(_slotSelectMode)
        {
            _UpdateUnlock();
        }
    }
}
