/*
 * A detail panel for one accessory. It creates a card and a stat view once, lets the card decide
 * ownership, and then sets labels and buttons. Owned accessories get an equip or unequip action,
 * the equipped character, a level-up button hidden at max level, and an equip button only when the
 * accessory's character has been purchased. Unequip and level-up go through the user data with a
 * loading indicator and then broadcast an accessory update. This panel hears that broadcast and
 * redraws itself when the id matches.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryInfo : MonoBehaviour
{
    public CharacterAccessoryCard prefabAccessoryCard;
    public CharacterAccessoryStatInfo prefabAccessoryStat;
    public Transform pivotAccessoryCard;
    public Transform pivotAccessoryStat;
    public CharacterAccessoryEquippedInfo accessoryEquippedInfo;

    public UILabel labelName;
    public SpriteGrade gradeRibbon;
    public UILabel labelPrivateCharacter;
    public LabelGrade labelGrade;

    public GameObject objectButtons;
    public MafiaNewBuyButton levelUpButton;
    public UILabel labelEquip;
    public GameObject objectEquipButton;

    private CharacterAccessoryCard _loadedAccessoryCard = null;
    private CharacterAccessoryStatInfo _loadedAccessoryStat = null;
    /// <summary>
    /// Reset by _InitPrefab on every refresh, so only the equip-data overload leaves it set.
    /// </summary>
    private CharacterAccessoryEquipData _equipData = null;

    void Awake()
    {
        RadioStation.OnAccessoryUpdate += _AccessoryUpate;
    }

    void OnDestroy()
    {
        RadioStation.OnAccessoryUpdate -= _AccessoryUpate;
    }

    void _AccessoryUpate(uint accID)
    {
        // Ignores broadcasts that arrive before any accessory has been shown.
        if (_loadedAccessoryCard == null || _loadedAccessoryCard.MasterAccessory == null)
        {
            return;
        }
        if (_loadedAccessoryCard.MasterAccessory.ID == accID)
        {
            UpdateAccessory(accID);
        }
    }

    void _InitPrefab()
    {
        // instantiate accessory card
        if (_loadedAccessoryCard == null)
        {
            _loadedAccessoryCard = PluginUtil.Instantiate<CharacterAccessoryCard>(prefabAccessoryCard, pivotAccessoryCard);
        }

        // instantiate accessory stat
        if (_loadedAccessoryStat == null)
        {
            _loadedAccessoryStat = PluginUtil.Instantiate<CharacterAccessoryStatInfo>(prefabAccessoryStat, pivotAccessoryStat);
        }

        _equipData = null;

        // Stays hidden until _UpdateUI decides based on ownership.
        accessoryEquippedInfo.gameObject.SetActive(false);

        levelUpButton.callBack = OnAccessoryLevelUp;
    }

    /// <summary>
    /// The order matters: the card sets IsMyCard and MasterAccessory, and both the stat view and
    /// _UpdateUI read them. The card is drawn without grayscale.
    /// </summary>
    public void UpdateAccessory(uint accID)
    {
        // 얻은  악세서리인지 체크해서 group을 결정해야 한다.
        // p.s. CharacterAccessoryCard.cs를 참조할 것.

        // prefab instantiate
        _InitPrefab();

        // accessory card update
        _loadedAccessoryCard.UpdateMyAccessoryCard(accID, false);

        // accessory stat update
        _loadedAccessoryStat.UpdateCharacterAccessoryStat(accID, _loadedAccessoryCard.IsMyCard);

        // update ui
        _UpdateUI();
    }

    public void UpdateAccessory(CharacterAccessoryEquipData accEquipData)
    {
        // Stored after the call because UpdateAccessory clears _equipData.
        UpdateAccessory(accEquipData.accessoryID);
        _equipData = accEquipData;
    }

    void _UpdateUI()
    {
        labelName.text = _loadedAccessoryCard.MasterAccessory.GetAccessoryName();

        if (gradeRibbon != null)
        {
            gradeRibbon.SetGrade(_loadedAccessoryCard.MasterAccessory.Rarity_TAccRarity_ID);
        }

        labelPrivateCharacter.text = _loadedAccessoryCard.MasterAccessory.GetPrivateCharacterName();
        labelGrade.SetLabel(_loadedAccessoryCard.MasterAccessory.MasterRarity.GetRarityName(), _loadedAccessoryCard.MasterAccessory.Rarity_TAccRarity_ID);

        if (_loadedAccessoryCard.IsMyCard)
        {
            accessoryEquippedInfo.gameObject.SetActive(true);

            // The lookup is non-null here because IsMyCard came from the same lookup.
            WAS_CharacterAcc myAccInfo = Singleton<LocalUserData>.Instance.GetCharacterAccessory(_loadedAccessoryCard.MasterAccessory.ID);
            if (myAccInfo.IsEquipped)
            {
                labelEquip.text = Localization.Get("Label_UnEquip");
                accessoryEquippedInfo.UpdateEquippedCharacter(myAccInfo.acc_character_master_id);
            }
            else
            {
                labelEquip.text = Localization.Get("Label_Equip");
                accessoryEquippedInfo.HideEquippedCharacter();
            }

            objectButtons.SetActive(true);
            // Hidden at max level; the price comes from master LevelUpGold and the enabled state
            // from IsUpgradeable.
            levelUpButton.gameObject.SetActive(!myAccInfo.IsMaxLevel);
            levelUpButton.SetGold(_loadedAccessoryCard.MasterAccessory.LevelUpGold);
            levelUpButton.IsEnabled = _loadedAccessoryCard.GetCurrentAccessory().IsUpgradeable;

            // 장착 버튼
            objectEquipButton.SetActive(Singleton<LocalUserData>.Instance.IsPurchasedCharacter(_loadedAccessoryCard.MasterAccessory.CharacterID_TCharacter_CharacterID));
        }
        else
        {
            objectButtons.SetActive(false);
            accessoryEquippedInfo.gameObject.SetActive(false);
        }
    }

    #region UI Event Handler
    public void OnAccessoryEquip()
    {
        // Nothing happens for an unowned accessory.
        if (_loadedAccessoryCard.IsMyCard)
        {
            WAS_CharacterAcc myAccInfo = Singleton<LocalUserData>.Instance.GetCharacterAccessory(_loadedAccessoryCard.MasterAccessory.ID);
            // An equipped accessory is unequipped directly. Otherwise an equip popup opens for the
            // accessory's own character with no slot chosen.
            if (myAccInfo.IsEquipped)
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(true);
                myAccInfo.UnEquipAccessory(_WaitForUnEquipAccessory);
            }
            else
            {
                // Equip Popup
                PopupManager.Open<CharacterAccessoryEquipPopup>(new CharacterAccessoryEquipData(_loadedAccessoryCard.MasterAccessory.CharacterID_TCharacter_CharacterID, CharacterAccessorySlotNumber.None, _loadedAccessoryCard.MasterAccessory.ID));
            }
        }
    }

    /// <summary>
    /// Runs after unequipping: broadcasts the accessory and its character, clears the indicator,
    /// closes the info popup and shows a notice.
    /// </summary>
    void _WaitForUnEquipAccessory()
    {
        RadioStation.AccessoryUpdate(_loadedAccessoryCard.MasterAccessory.ID);
        RadioStation.SpecifiedCharacterUpdate(_loadedAccessoryCard.MasterAccessory.CharacterID_TCharacter_CharacterID);
        Singleton<CEO>.Instance.ShowLoadingIndicator(false);

        // close accessory info
        PopupManager.Close<CharacterAccessoryInfoPopup>();

        SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Accessory_UnEquip"), SimpleInfoPopupData.SimpleInfoType.Info);
    }

    public void OnAccessoryLevelUp()
    {
        // Shows a level-up prompt with the button's currency and price; SendLevelUp is handed over
        // as the callback.
        InfoPopup.ShowLevelUp(_loadedAccessoryCard.MasterAccessory.GetAccessoryName(), levelUpButton.CurrencyType, levelUpButton.Price, SendLevelUp);
    }

    void SendLevelUp()
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        _loadedAccessoryCard.GetCurrentAccessory().LevelUpAccessory(_WaitForLevelUpAccessory);
    }

    void _WaitForLevelUpAccessory()
    {
        RadioStation.AccessoryUpdate(_loadedAccessoryCard.MasterAccessory.ID);
        Singleton<CEO>.Instance.ShowLoadingIndicator(false);

        // The level-up popup receives the accessory id after the broadcast has refreshed the card.
        PopupManager.Open<CharacterAccessoryLevelUpPopup>(_loadedAccessoryCard.MasterAccessory.ID);
    }
    #endregion	// UI Event Handler
}
