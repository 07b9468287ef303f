/*
 * Shows a character's stats at a level picked on a slider and lets the owner pay gold to raise the
 * character to that level. OnOpenEnter stores the input data, and _InitUI fills the fixed parts,
 * puts the slider at the data's maxLevel and attaches the slider callbacks one frame later. Every
 * slider change or snap sets _currentLevel and runs _OnLevelChanged. That method looks up the
 * master record for the level and hands it to _UpdateStat, which refreshes stats, skills and the
 * buy button. The buy button is wired to _OnLevelUp, to _OnLevelUpDisable, which explains by
 * warning why no level-up is possible, and to Close.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Singleton;


public partial class CharacterDetailLevelPopupData
{
    /// <summary>
    /// Data for the player's own character: level is the level it holds now, maxLevel is the
    /// highest level the buy button will accept, and isMine opens the level-up path.
    /// </summary>
    public CharacterDetailLevelPopupData(uint _masterID, uint _level, uint _maxLevel)
    {
        masterID = _masterID;
        level = _level;
        maxLevel = _maxLevel;
        isMine = true;
    }

    /// <summary>
    /// Takes the level from the master record and does not set isMine, so _UpdateStat and
    /// _OnLevelUpDisable treat the character as not owned unless isMine is set elsewhere.
    /// </summary>
    public CharacterDetailLevelPopupData(MasterData.MasterCharacterInfo _masterCharacterInfo, uint _maxLevel)
    {
        masterID = _masterCharacterInfo.CharacterID;
        level = _masterCharacterInfo.Level;
        maxLevel = _maxLevel;
    }
}

public class CharacterDetailLevelPopup : PopupBase
{
	public GridBase             skillGrid;
    public UISliderSnap         levelSlider;
    public UIProgressBar        currentlevelProgress;
    public UILabel              labelCurrentLevel;
    public UILabel              labelMinLevel;
    public UILabel              labelMaxLevel;
    public UILabel              labelHealth;
    public UILabel              labelArmor;
    public UILabel              labelRecovery;
    public UITexture            texturePortrait;
    public UILabel              labelName;
    public UILabel              labelLevelInfo;
    public PrefabNewBuyButton   prefabNewBuyButton;

	private CharacterDetailLevelPopupData _popupData; // InputData
	/// <summary>
	/// Level picked on the slider; it starts at maxLevel and is at least 1 after any slider change.
	/// </summary>
	private uint _currentLevel;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		_popupData = data as CharacterDetailLevelPopupData;
        _InitUI();
        base.OnOpenEnter(data, callback);
	}

    /// <summary>
    /// Attaching the callbacks only after the frame ends keeps the slider value written in _InitUI
    /// from being routed into OnLevelSliderChanged; EventDelegate.Set replaces earlier delegates,
    /// so reopening the popup does not stack them.
    /// </summary>
    System.Collections.IEnumerator _InitSliderCallback()
    {
        yield return new WaitForEndOfFrame();

        EventDelegate.Set(levelSlider.onChange, OnLevelSliderChanged);
        EventDelegate.Set(levelSlider.onSnap, OnLevelSliderSnaped);
    }

    void _InitUI()
    {
        // init variables
        _currentLevel = _popupData.maxLevel;

        // get my character stat
        var masterCharacterInfo = MasterTable.Instance.GetMasterCharacterInfo(_popupData.masterID, _popupData.level);
        // Returning here leaves every label as it was from an earlier opening and never wires the
        // buy button.
        if (null == masterCharacterInfo)
        {
            MafiaDebug.Debug.LogErrorFormat("CharacterDetailLevelPopup masterCharacterInfo is null : character id = {0}, level = {1}", _popupData.masterID, _popupData.level);
            return;
        }

        // update UI
        texturePortrait.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CHARACTER, _popupData.masterID);
        labelName.text              = masterCharacterInfo.Local_Name;

        labelMinLevel.text = Localization.Format("Code_Level", 1);
        labelMaxLevel.text = Localization.Format("Code_Level", GlobalValue.Instance.character_max_level);

        _UpdateSkillGrid(masterCharacterInfo.GetSpecialSkillList());

        // The slider position is maxLevel over the global character maximum, e.g. maxLevel 30 with
        // a maximum of 60 gives 0.5; snapValue gets the same position, matching
        // OnLevelSliderSnaped, which resets _currentLevel to maxLevel.
        levelSlider.snapValue = currentlevelProgress.value = levelSlider.value = (float)_popupData.maxLevel / (float)GlobalValue.Instance.character_max_level;

        _OnLevelChanged();

        // move function after 1 frame
        StartCoroutine(_InitSliderCallback());

        prefabNewBuyButton.Instance.callBackDisable = _OnLevelUpDisable;
        prefabNewBuyButton.Instance.callBackEnd     = Close;
        prefabNewBuyButton.Instance.callBack        = _OnLevelUp;
    }

    void _UpdateSkillGrid(uint[] skillList)
    {
        // Clearing first makes the grid show only the skills of the level now picked.
        skillGrid.ClearChilds();
        skillGrid.AddCells((from x in skillList select new SkillCellData(x, false)).ToArray());
    }

    void _UpdateStat(MasterData.MasterCharacterInfo masterCharacterInfo)
    {
        if (null == masterCharacterInfo)
        {
            MafiaDebug.Debug.LogErrorFormat("CharacterDetailLevelPopup::OnLevelSliderChanged masterCharacterInfo is null : character id = {0}, level = {1}", _popupData.masterID, _popupData.level);
            return;
        }

        // "N0" prints whole numbers with group separators and no decimals, e.g. 12345 shows as
        // 12,345 in an English culture.
        labelHealth.text = masterCharacterInfo.HP.ToString("N0");
        labelArmor.text = masterCharacterInfo.Armor.ToString("N0");
        labelRecovery.text = masterCharacterInfo.HPRegen.ToString("N0");

        labelLevelInfo.text = Localization.Format("Label_Detail_Level", Localization.Format("Code_Level", masterCharacterInfo.Level), Localization.Format("Code_Level", _popupData.maxLevel));

        // The level-up is offered only for an owned character when the picked level is above its
        // current level and not above maxLevel; with level 10 and maxLevel 30, picking 15 enables
        // it, while picking 10 or 35 disables it.
        if (_popupData.isMine == false || _popupData.level >= masterCharacterInfo.Level || _popupData.maxLevel < masterCharacterInfo.Level)
        {
            prefabNewBuyButton.Instance.IsEnabled = false;
            prefabNewBuyButton.Instance.SetForcePriceText("-", true, DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD);
        }
        else
        {
            prefabNewBuyButton.Instance.IsEnabled = true;
            // The price covers the step from the owned level up to the picked level, as computed
            // by the master table.
            prefabNewBuyButton.Instance.SetGold(MasterTable.Instance.GetCharacterLevelUpGold(_popupData.masterID, _popupData.level, masterCharacterInfo.Level));
        }

        _UpdateSkillGrid(masterCharacterInfo.GetSpecialSkillList());
    }

    void _OnLevelChanged()
    {
        // update character UI
        labelCurrentLevel.text = Localization.Format("Code_Level", _currentLevel);

        // Looks up by _currentLevel, so the stats follow the slider rather than the stored level.
        var masterCharacterInfo = MasterTable.Instance.GetMasterCharacterInfo(_popupData.masterID, _currentLevel);
        if (null == masterCharacterInfo)
        {
            MafiaDebug.Debug.LogErrorFormat("CharacterDetailLevelPopup::OnLevelSliderChanged masterCharacterInfo is null : character id = {0}, level = {1}", _popupData.masterID, _popupData.level);
            return;
        }

        _UpdateStat(masterCharacterInfo);
    }

    public void OnLevelSliderChanged()
    {
        // update variables
        _currentLevel = (uint)(GlobalValue.Instance.character_max_level * levelSlider.value);
        if (_currentLevel == 0)
        {
            _currentLevel = 1;
        }
    
        _OnLevelChanged();
    }

    public void OnLevelSliderSnaped()
    {
        // A snap returns to maxLevel wherever the slider stopped.
        _currentLevel = _popupData.maxLevel;
        _OnLevelChanged();
    }

    /// <summary>
    /// Checks the causes in order: not owned, picked level above maxLevel, owned level already at
    /// the global maximum; otherwise it asks for a different level.
    /// </summary>
    void _OnLevelUpDisable()
    {
        if (_popupData.isMine == false)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Buy"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if (_currentLevel > _popupData.maxLevel)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Account_Level_Up"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }
        else if (_popupData.level == GlobalValue.Instance.character_max_level)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Max_level"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Detail_Warning_Need_Change_Level"), SimpleInfoPopupData.SimpleInfoType.Warning);
    }

    void _OnLevelUp()
    {
        var charInfo = Singleton<LocalUserData>.Instance.GetCharacterInfo(_popupData.masterID);
        // Sends only when the local user holds the character and the picked level differs from its
        // level; otherwise nothing happens.
        if (null != charInfo && charInfo.character_level != _currentLevel)
        {
            var was = new WAS_LEVEL_UP_CHARACTER_TO();
            was.reqData.character_master_id = _popupData.masterID;
            was.reqData.character_level = _currentLevel;
            
            was.resWasDataSuccessFn += (_packet) =>
            {
                // refresh all data related to special skill effect
                RadioStation.UserDataUpdated();
                // Broadcasts the character and attack changes so other views refresh, then closes
                // the popup.
                RadioStation.SpecifiedCharacterUpdate(_popupData.masterID);
                RadioStation.MyATKChanged();
                Close();
            };
            
            was.Send(true);
        }
    }
}
