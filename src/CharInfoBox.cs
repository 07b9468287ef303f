/*
 * Fills a character info panel either from an owned character's server data or, for an unowned
 * character, from master data at level 1. Which overload ran last decides what the tooltips, the
 * detail popup and the level-up request read: the master overload nulls _currentCharacterInfo, and
 * any check for a non-null _currentCharacterInfo selects the owned path. The level-up button is
 * wired to _SendLevelUp on each owned refresh. When that request succeeds, it broadcasts the
 * update, replays the level-up effect, nudges a running tutorial and plays the stand's animation.
 */
using System;
using System.Linq;
using System.Text;

using MasterData;

using UnityEngine;

/// <summary>
/// Char info box.
/// </summary>
public class CharInfoBox : MonoBehaviour
{
    public UILabel charName;			//이름
    public UILabel characterLevel;  	// 레벨
    public UILabel characterMaxLevel;   // 최대 레벨
    public ObjectSelector maxLevelSelector;         // 최대레벨 전용 이펙트 온오프용


    public CharacterAddStatEffect healthStat;
    public CharacterAddStatEffect recoverStat;
    public CharacterAddStatEffect armorStat;		// 스탯 HP. Recover, Armor

    public UILabel characterDesc;

    public CharacterUIMine mineUI;				// 캐릭터 정보

    public GameObject levelUpEffect;            // 레벨업 활성화시 이펙트
    public MafiaNewBuyButton levelUpButton;     // 레벨업 버튼
    public GridBase skillGrid;				// 스킬

    public GameObject objectRedDot;             // 레벨업 가능 레드닷
    public GameObject objectNewCharacter;       // New 표시

    public CharacterScore characterScore;       // 캐릭터 점수

    /// <summary>
    /// Set by the owned overload and used only after a successful level-up, where it may be null
    /// and is checked.
    /// </summary>
    CharacterStand _characterStand;
    /// <summary>
    /// A non-null value means the panel shows an owned character; the owned overload leaves
    /// _masterCharacterInfo untouched, so this field alone decides which data is read.
    /// </summary>
    private MasterData.WASObject_CharacterInfo _currentCharacterInfo;       // 소유 캐릭터 데이터
    private MasterData.MasterCharacterInfo _masterCharacterInfo;            // 미소유 캐릭터 데이터

    public void Init()
    {
        healthStat.Init();
        recoverStat.Init();
        armorStat.Init();
    }

    /// <summary>
    /// Hides the effect so a level-up burst is not left active when the panel is shown again.
    /// </summary>
    public void OnDisable()
    {
        _ShowLevelUpEffect(false);
    }

    public void SetCharacterInfo(MasterData.WASObject_CharacterInfo characterInfo, CharacterStand charStand)
    {
        // The effect is stopped only when a different character is shown, so refreshing the same
        // character leaves a playing effect running.
        if (_currentCharacterInfo != null &&
            _currentCharacterInfo.character_master_id != characterInfo.character_master_id)
        {
            _ShowLevelUpEffect(false);
        }
        _characterStand = charStand;

        _currentCharacterInfo = characterInfo;
        charName.text = _currentCharacterInfo.Master.Local_Name;
        characterLevel.text = DefsString.ToLevelString(_currentCharacterInfo.character_level);
        characterMaxLevel.text = Localization.Format("Label_Chracter_Car_Max_Level", MasterTable.Instance.GetCharacterMaxLevel(_currentCharacterInfo.character_master_id, Singleton<LocalUserData>.Instance.user_level));
        // Index 1 is chosen only when the level equals the global cap, not the per-character max
        // shown above; with a cap of 30, level 30 gives 1 and level 29 gives 0.
        maxLevelSelector.Select(_currentCharacterInfo.character_level == Singleton<GlobalValue>.Instance.character_max_level ? 1 : 0);

        healthStat.SetCharacterInfo(characterInfo);
        recoverStat.SetCharacterInfo(characterInfo);
        armorStat.SetCharacterInfo(characterInfo);

        mineUI.UpdateUI(true);

        levelUpButton.IsEnabled = _currentCharacterInfo.IsLevelUpPossible;
        // The red dot below needs both the button's IsEnabled and IsEnough to be true, and it is
        // evaluated after these two lines. The New marker is shown according to the result of
        // CheckSavedNewDataAndRemove. The callback is reassigned on every refresh.
        levelUpButton.SetGold(_currentCharacterInfo.Master.LevelUpGold);

        // 레드닷
        objectRedDot.SetActive(levelUpButton.IsEnabled && levelUpButton.IsEnough);

        // New
        objectNewCharacter.SetActive(SLUD.CheckSavedNewDataAndRemove(DefsReward.RewardType.CHARACTER, _currentCharacterInfo.character_master_id));

        // Level Up Button Action
        levelUpButton.callBack = OnLevelUpButton;

        // Owned characters get unlocked skill cells; the master overload passes true to lock them.
        _UpdateSkillGrid(_currentCharacterInfo.Master.GetSpecialSkillList(), false);

		// 캐릭터 점수
		characterScore.UpdateScore(characterInfo);
    }

    /// <summary>
    /// Shows an unowned character: the effect is always hidden, the level reads as 1, the max-level
    /// selector is forced to 0 and skills are locked.
    /// </summary>
    public void SetCharacterInfo(MasterData.MasterCharacterInfo characterInfo)
    {
        _ShowLevelUpEffect(false);

        // Cleared so tooltips and the detail popup fall back to _masterCharacterInfo.
        _currentCharacterInfo = null;
        _masterCharacterInfo = characterInfo;
        charName.text = _masterCharacterInfo.Local_Name;
        characterDesc.text = _masterCharacterInfo.Local_Desc;
        characterLevel.text = DefsString.ToLevelString(1);
        characterMaxLevel.text = Localization.Format("Label_Chracter_Car_Max_Level", MasterTable.Instance.GetCharacterMaxLevel(_masterCharacterInfo.CharacterID, Singleton<LocalUserData>.Instance.user_level));
        maxLevelSelector.Select(0);

        healthStat.SetCharacterStat(_masterCharacterInfo);
        armorStat.SetCharacterStat(_masterCharacterInfo);
        recoverStat.SetCharacterStat(_masterCharacterInfo);

        mineUI.UpdateUI(false);

        _UpdateSkillGrid(characterInfo.GetSpecialSkillList(), true);

		// 캐릭터 점수
		characterScore.UpdateScore(characterInfo);
    }

    /// <summary>
    /// The grid is emptied first so it holds only the new list; every id becomes one SkillCellData
    /// with the same lock flag.
    /// </summary>
    void _UpdateSkillGrid(uint[] skillList, bool isLock)
    {
        skillGrid.ClearChilds();
        skillGrid.AddCells(skillList.Select(x => new SkillCellData(x, isLock)).ToArray());
    }

    /// <summary>
    /// Builds the tooltip as a colour tag, the stat name, a value colour tag, a level/base line,
    /// and then bonus lines. For an owned character, member, talent and family bonus lines are
    /// added only when greater than zero; for example, bonuses of 120, 0 and 35 add two lines. A
    /// blank line and the stat description follow.
    /// </summary>
    string _GetToolTipMsg(CharacterStatType statType)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(Localization.Get("Label_ToolTip_Stat_Name_Color"));

        string category = null;
        // Any other stat type leaves category null, and appending a null string adds nothing.
        switch (statType)
        {
            case CharacterStatType.HP:
                category = Localization.Get("CharHP");
                break;
            case CharacterStatType.ARMOR:
                category = Localization.Get("CharArmor");
                break;
            case CharacterStatType.HP_REGEN:
                category = Localization.Get("CharRecovery");
                break;
        }

        builder.Append(category);
        builder.Append(Localization.Get("Label_ToolTip_Stat_Value_Color"));

        if (_currentCharacterInfo != null)
        {
            builder.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level",
                                                                _currentCharacterInfo.Master.Local_Name,
                                                                _currentCharacterInfo.character_level,
                                                                category,
                                                                _currentCharacterInfo.GetBaseStat(statType).ToString("N0")));

            // One variable is reused for the three bonus sources. "N0" rounds to whole numbers
            // with group separators, so 1234.6 prints as "1,235" under an en-US style culture.
            float value = _currentCharacterInfo.member_bonus_stats.GetCharacterStat(statType);
            if (value > 0.0f)
            {
                builder.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Member_Collection_Bonus", value.ToString("N0")));
            }

            value = _currentCharacterInfo.talent_bonus_stats.GetCharacterStat(statType);
            if (value > 0.0f)
            {
                builder.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Talent_Bonus", value.ToString("N0")));
            }

            value = _currentCharacterInfo.family_bonus_stats.GetCharacterStat(statType);
            if (value > 0.0f)
            {
                builder.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Family_Bonus", value.ToString("N0")));
            }
        }
        else
        {
            // The unowned path has no bonus lines; it shows the master level and the master stat
            // value.
            builder.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level",
                                                                _masterCharacterInfo.Local_Name,
                                                                _masterCharacterInfo.Level,
                                                                category,
                                                                _masterCharacterInfo.GetCharacterStat(statType).ToString("N0")));
        }

        // Only the three handled stat types get a description, each preceded by a blank line.
        switch(statType)
        {
            case CharacterStatType.HP:
                builder.Append("\n\n");
                builder.Append(Localization.Get("Label_StatsDesc_CharHP"));
                break;
            case CharacterStatType.ARMOR:
                builder.Append("\n\n");
                builder.Append(Localization.Get("Label_StatsDesc_CharArmor"));
                break;
            case CharacterStatType.HP_REGEN:
                builder.Append("\n\n");
                builder.Append(Localization.Get("Label_StatsDesc_CharRegen"));
                break;
        }

        return builder.ToString();
    }

    /// <summary>
    /// 체력 명령어
    /// </summary>
    public void OnTooltipHP()
    {
        // Each tooltip handler anchors the popup at the world position of its matching stat widget
        // and centres it.
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CharacterStatType.HP),
            healthStat.transform.position,
            NGUIText.Alignment.Center));
    }

    /// <summary>
    /// 아머
    /// </summary>
    public void OnTooltipArmor()
    {
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CharacterStatType.ARMOR),
            armorStat.transform.position,
            NGUIText.Alignment.Center));
    }

    /// <summary>
    /// 리젠 툴팁
    /// </summary>
    public void OnTooltipHPRegen()
    {
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CharacterStatType.HP_REGEN),
            recoverStat.transform.position,
            NGUIText.Alignment.Center));
    }

    /// <summary>
    /// 툴팁 닫기
    /// </summary>
    public void OnCloseTooltip()
    {
        PopupManager.Close<TooltipPopup>();
    }

    /// <summary>
    /// hp/level up 버튼 명령어
    /// </summary>
    public void OnLevelUpButton()
    {
        // Reached through levelUpButton.callBack, which only the owned overload assigns.
        _SendLevelUp();
    }

    /// <summary>
    /// Requires an owned character, because it reads _currentCharacterInfo; the success handler
    /// uses the character id taken when the request was sent, so a character selected afterwards
    /// does not affect it.
    /// </summary>
    private void _SendLevelUp()
    {
        WAS_LEVEL_UP_CHARACTER levelUpPacket = new WAS_LEVEL_UP_CHARACTER();
        var characterMasterId = _currentCharacterInfo.character_master_id;
        levelUpPacket.reqData.character_master_id = characterMasterId;

        // Only a success handler is registered. It broadcasts user data, the specific character
        // and an attack change before the visual feedback.
        levelUpPacket.resWasDataSuccessFn += (_packet) =>
        {
            RadioStation.UserDataUpdated();
            RadioStation.SpecifiedCharacterUpdate(characterMasterId);
            RadioStation.MyATKChanged();

            _ShowLevelUpEffect(true);

            if (Singleton<TutorialManager>.Instance.isPlaying == true)
            {
                Singleton<TutorialManager>.Instance.PlayingBase.ForcedUpdate();
            }

            // The stand is optional because the owned overload may receive null.
            if (null != _characterStand)
            {
                _characterStand.PlayLevelUpAnimation();
            }
        };

        levelUpPacket.Send();
    }

    /// <summary>
    /// Passing true always restarts the effect, even if it is already showing; passing false just
    /// hides it.
    /// </summary>
    private void _ShowLevelUpEffect(bool enable)
    {
        if (enable)
        {
            if (levelUpEffect.activeSelf)
            {
                // Restart Animation
                levelUpEffect.SetActive(false);
            }
            levelUpEffect.SetActive(true);
        }
        else
        {
            // Off
            levelUpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Owned characters open the detail popup at their real level with true; unowned ones open it
    /// at level 1 with false. Both use the max level for the current user level.
    /// </summary>
    public void ShowDetailInfo()
    {
        if (_currentCharacterInfo != null)
        {
            PopupManager.Open<CharacterDetailLevelPopup>(new CharacterDetailLevelPopupData(_currentCharacterInfo.character_master_id, _currentCharacterInfo.character_level, MasterTable.Instance.GetCharacterMaxLevel(_currentCharacterInfo.character_master_id, Singleton<LocalUserData>.Instance.user_level), true));
        }
        else
        {
            PopupManager.Open<CharacterDetailLevelPopup>(new CharacterDetailLevelPopupData(_masterCharacterInfo.CharacterID, 1, MasterTable.Instance.GetCharacterMaxLevel(_masterCharacterInfo.CharacterID, Singleton<LocalUserData>.Instance.user_level), false));
        }
    }
}
