/*
 * Shows one gun's icon, stats, fire and reload tags and a skill or add-on tab, and for an owned
 * gun lets the player pick a target level on a slider and send an upgrade request. OnOpenEnter
 * subscribes to RadioStation gun events and wires the upgrade buttons; OnOpenEnd runs Init, which
 * takes one of three paths: sponsor selection, owned gun, or a gun known only from the master
 * table. For owned guns, _UpdatePopup sets buttons and labels, then _InitLevelSlider computes two
 * reachable levels, one with owned cards and one with cards plus wildcards. These two levels drive
 * the slider, the chosen _levelUpLevel, which upgrade button is shown and which request packet is
 * sent. SendGunLevelUp blocks repeat taps through _nowLevelUp until an error arrives or the
 * level-up popup closes, and equip or level-up broadcasts refresh the shown data through
 * OnUpdateGunData.
 */
using UnityEngine;
using System.Collections;

public class GunInfoPopup : PopupBase
{
    public Transform pivotGunIcon;

    public UILabel labelInfoTitle;

    /// <summary>
    /// Callbacks are set in OnOpenEnter; its enabled state and wildcard price are rewritten in
    /// _UpdatePopup and _OnLevelChanged.
    /// </summary>
    public MafiaNewBuyButton wildcardButtonUpgrade;
    public GameObject redDot;

    public UIButton buttonEquip;
    public UILabel labelEquip;

    public GunStatUI gunStatUI;

    public UILabel fireTypeLabel;   // 발사방식
    public UILabel reloadTypeLabel; // 재장전 타입

    public GunSkillDetailInfo gunSkillUI;

    public GunEquippedAddOnInfo prefabEquippedAddOn;
    public Transform pivotEquippedAddOn;

    public UIButton buttonSkill;
    public UIButton buttonAddOn;

    public GunIcon prefabGunIcon;
    /// <summary>
    /// Created on the first Init and reused after that; most handlers read CurrentWASGunInfo from
    /// it, so they expect Init to have run.
    /// </summary>
    protected GunIcon _currentGunIcon;

    public GrayScaleButton levelSwapBtn;

    #region Level Upgrade
    public UISliderSnap levelSlider;
    public UIProgressBar currentlevelProgress;
    public UILabel labelCurrentLevel;
    public UILabel labelAddGunPower;
    #endregion

    public GameObject cardUsingLimit;   
    public UITexture wildCard;          
    public UITexture myWildCardIcon;    
    public UILabel myWildCardAmout;     

    public GameObject myWildCardUI;     

    /// <summary>
    /// Instantiated only the first time the add-on tab is shown, then toggled on and off.
    /// </summary>
    protected GunEquippedAddOnInfo loadedEquippedAddOn;

    /// <summary>
    /// Not serialized: holds whichever button upgradebtnSelector last activated in
    /// _UpdateUpgradeBtn, so it stays null until that method runs with owned gun info.
    /// </summary>
    private MafiaNewBuyButton normalButtonUpgrade;
    public ObjectSelector upgradebtnSelector;

    /// <summary>
    /// Upgrade when the gun has enough cards, otherwise Info; this picks the title and whether both
    /// upgrade buttons start enabled.
    /// </summary>
    private GunInfoType currentType;

    #region GunLevelUpPopup
    /// <summary>
    /// True from SendGunLevelUp until an error, a network error or OnAfterLevelup; while it is set,
    /// OnUpgradeGun ignores taps.
    /// </summary>
    private bool _nowLevelUp = false;
    /// <summary>
    /// Taken before and after the request and handed to GunLevelUpPopup so it can show the
    /// before-and-after values; this one is filled from a custom response field.
    /// </summary>
    private uint _increaseFriendshipPoint;
    private uint _prevFriendshipLevel;
    private uint _prevFriendshipPoint;
    private uint _prevGunLevel;
    #endregion

    /// <summary>
    /// Set in OnOpenEnter; OnUpdateGunData later replaces its wasGunInfo in place.
    /// </summary>
    private GunInfoPopupData _curData;

    #region Upgrade UI
    private uint _upgradableLevelWithWildcard;  // 이 레벨까지 카드 사용하면 강화 가능
    private uint _upgradableLevel;              // 이 레벨까지 강화 가능함.
    /// <summary>
    /// Still at its previous value, which is 0 on a first open, when OnOpenEnter first calls
    /// _UpdateUpgradeBtn; _InitLevelSlider then sets it to gun_level + 1.
    /// </summary>
    private uint _levelUpLevel;                 // 강화 팝업에서 현재 선택된 레벨.
    #endregion

    public override void OnOpenEnter(object data, System.Action callback)
    {
        _nowLevelUp = false;

        // The three RadioStation events below are removed again in OnCloseEnter.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));
        RadioStation.OnGunEquipped += OnUpdateGunEquipped;
        RadioStation.OnGunLevelUp += OnUpdateGunData;
        RadioStation.OnSpecifiedGunUpdate += OnUpdateGunData;

        _curData = data as GunInfoPopupData;
        // Must follow the cast because it reads _curData; it also assigns normalButtonUpgrade,
        // which _UpdatePopup dereferences later.
        _UpdateUpgradeBtn();

        wildcardButtonUpgrade.callBack = OnUpgradeGun;
        wildcardButtonUpgrade.callBackDisable = OnClickDisable;
        wildcardButtonUpgrade.callBackStart = Close;

        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        Init();
        base.OnOpenEnd();
    }

    public override void OnCloseEnter()
    {
        RadioStation.OnGunEquipped -= OnUpdateGunEquipped;
        RadioStation.OnGunLevelUp -= OnUpdateGunData;
        RadioStation.OnSpecifiedGunUpdate -= OnUpdateGunData;

        base.OnCloseEnter();
    }

    /// <summary>
    /// data must be a boxed GunInfoPopupTab, or the cast throws; any value other than SkillTab
    /// opens the add-on tab.
    /// </summary>
    public override void OnUpdateData(object data)
    {
        base.OnUpdateData(data);

        GunInfoPopupTab type = (GunInfoPopupTab)data;

        if (type == GunInfoPopupTab.SkillTab)
            OnSelectSkillTab();
        else
            OnSelectAddOnTab();
    }

    void OnBackButton()
    {
        Close();
    }

    public virtual void Init()
    {
        gunStatUI.InitLevelUpGunStat();

        if (_currentGunIcon == null)
          _currentGunIcon = PluginUtil.Instantiate(prefabGunIcon, pivotGunIcon);

        // The sponsor case is checked first, so a sponsor selection takes this branch even when
        // the player also owns the gun.
        if (_curData.sponsorGunSelectInfo != null)
        {
            _currentGunIcon.UpdateGunIcon(_curData.wasGunInfo, GunIcon.GunSlotCheckType.SponsorEquip, _curData.sponsorGunSelectInfo.sponsor_idx);
            _UpdateWASInfoPopup(_curData.wasGunInfo, _curData.sponsorGunSelectInfo);
        }
        else if (_curData.IsOwned)
        {
            _currentGunIcon.UpdateGunIcon(_curData.wasGunInfo, GunIcon.GunSlotCheckType.MyEquip);
            _UpdateWASInfoPopup(_curData.wasGunInfo, _curData.sponsorGunSelectInfo);

            // The wildcard textures are picked by the gun's rarity id and are only set when the
            // wildCard texture is assigned.
            if (null != wildCard)
            {
                wildCard.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, _curData.wasGunInfo.gun_rarity_master_id);
                myWildCardIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.WILD_CARD, _curData.wasGunInfo.gun_rarity_master_id);
            }
        }
        else if (_curData.masterGunInfo != null)
        {
            _currentGunIcon.UpdateGunIcon(_curData.masterGunInfo);
            _UpdateMasterInfoPopup(_curData.masterGunInfo);
        }

        // The wildcard counter shows for every owned gun, including in the sponsor branch.
        myWildCardUI.SetActive(_curData.IsOwned);
    }

    /// <summary>
    /// 해당 총의 초기 슬라이더 값을 설정하고 체크포인트를 그립니다.
    /// </summary>
    void _InitLevelSlider()
    {
        // Unowned guns have no level to upgrade, so the slider is left alone.
        if (_curData.wasGunInfo == null)
            return;

        // Both ceilings come from the same table lookup; the first adds the wildcards owned for
        // this grade to the gun's cards. Example: 3 cards may reach level 6, while 3 cards plus 5
        // wildcards may reach level 9.
        _upgradableLevelWithWildcard = MasterTable.Instance.GetGunUpgradableLevel(_curData.wasGunInfo.GunGrade, _curData.wasGunInfo.gun_level, _curData.wasGunInfo.gun_count + Singleton.Singleton<LocalUserData>.Instance.GetWildCard(_curData.wasGunInfo.GunGrade));
        _upgradableLevel = MasterTable.Instance.GetGunUpgradableLevel(_curData.wasGunInfo.GunGrade, _curData.wasGunInfo.gun_level, _curData.wasGunInfo.gun_count);

        // Levels map onto 0..1 by dividing by MaxLevel - 1. Example: MaxLevel 31, gun_level 4
        // gives 5/30, about 0.167.
        levelSlider.value = (float)(_curData.wasGunInfo.gun_level + 1) / (float)(_curData.wasGunInfo.MasterGun.MaxLevel - 1);

        float ratio = (float)_upgradableLevel / (float)(_curData.wasGunInfo.MasterGun.MaxLevel - 1);
        // The progress bar and the snap point both sit at the level reachable without wildcards,
        // for example 6/30 = 0.2.
        currentlevelProgress.value = levelSlider.snapValue = ratio;

        // The check point marks the wildcard ceiling, for example 9/30 = 0.3.
        levelSlider.SetCheckPoint((float)_upgradableLevelWithWildcard / (_curData.wasGunInfo.MasterGun.MaxLevel - 1));

        // The card-use marker is hidden when wildcards cannot reach even the next level, or when
        // none are owned for this grade.
        if (_upgradableLevelWithWildcard < _curData.wasGunInfo.gun_level + 1 || Singleton.Singleton<LocalUserData>.Instance.GetWildCard(_curData.wasGunInfo.GunGrade) == 0)
            cardUsingLimit.gameObject.SetActive(false);
        else
            cardUsingLimit.gameObject.SetActive(true);

        // The selection starts at the next level, so the labels and buttons show a one-step
        // upgrade.
        _OnLevelChanged(_curData.wasGunInfo.gun_level + 1);


        // Handlers are bound only after the frame ends, so nothing the slider raises earlier in
        // this frame reaches them. EventDelegate.Set replaces any earlier handler, so repeated
        // inits do not stack callbacks.
        StartCoroutine(_InitSliderCallback());
    }

    System.Collections.IEnumerator _InitSliderCallback()
    {
        yield return new WaitForEndOfFrame();

        EventDelegate.Set(levelSlider.onChange, OnLevelSliderChanged);
        EventDelegate.Set(levelSlider.onSnap, OnLevelSliderSnaped);
    }

    public void OnLevelSliderChanged()
    {
        // Truncates MaxLevel times the slider value. Example: MaxLevel 30 at value 0.5 gives level
        // 15, and 0 is raised to 1.
        uint value = (uint)(_curData.wasGunInfo.MasterGun.MaxLevel * levelSlider.value);

        if (value == 0) value = 1;

        _OnLevelChanged(value);
    }

    /// <summary>
    /// snapValue is clamped because the stored ratio can exceed 1 when the reachable level equals
    /// MaxLevel; the comparison is an exact float match.
    /// </summary>
    public void OnLevelSliderSnaped()
    {
        // A snap onto the snap point picks the level reachable with owned cards; one onto the
        // check point picks the wildcard ceiling.
        uint value = levelSlider.value == Mathf.Clamp01(levelSlider.snapValue) ? _upgradableLevel : _upgradableLevelWithWildcard;

        _OnLevelChanged(value);
    }

    void _UpdateUpgradeBtn()
    {
        // With no owned gun there is nothing to upgrade, so the last selected button is hidden.
        if (_curData.wasGunInfo == null)
        {
            if (normalButtonUpgrade != null)
            {
                normalButtonUpgrade.gameObject.SetActive(false);
            }

            return;
        }

        uint wildCount = Singleton.Singleton<LocalUserData>.Instance.GetWildCard(_curData.wasGunInfo.GunGrade);
        // True only when the chosen level is not below the current level, lies above what owned
        // cards reach, and stays within the wildcard ceiling. Example: gun_level 4, reach 6,
        // wildcard reach 9: choosing 8 gives true, choosing 5 or 10 gives false.
        bool isWithdCard =
            _curData.wasGunInfo.gun_level <= _levelUpLevel
            && _upgradableLevel < _levelUpLevel                         // 선택한 레벨이 기본 소지개수로 강화 가능한 것보다 높고
            && !(_levelUpLevel > _upgradableLevelWithWildcard);

        // Index 0 shows the wildcard layout and index 1 the normal one; the returned object must
        // carry a MafiaNewBuyButton.
        GameObject currentUpgradeUI = upgradebtnSelector.Select(isWithdCard ? 0 : 1);
        MafiaNewBuyButton newButtonUpgrade = currentUpgradeUI.GetComponent<MafiaNewBuyButton>();

        normalButtonUpgrade = newButtonUpgrade;
        // Callbacks are rewired on every call because the selected button can change between
        // calls.
        normalButtonUpgrade.callBack = OnUpgradeGun;
        normalButtonUpgrade.callBackDisable = OnClickDisable;
        normalButtonUpgrade.callBackStart = Close;

        normalButtonUpgrade.gameObject.SetActive(true);
    }

    void _OnLevelChanged(uint currentLevel)
    {
        _levelUpLevel = currentLevel;

        _UpdateUpgradeBtn();

        // Above the current level the number is colored and the power gain is shown; at or below
        // it the gain label is hidden.
        if (_levelUpLevel > _curData.wasGunInfo.gun_level)
        {
            labelCurrentLevel.text = Localization.Format("CODE_LEVEL", string.Format("([c][70B8B0]{0}[/c]/{1})", _levelUpLevel, _curData.wasGunInfo.MasterGun.MaxLevel));
            labelAddGunPower.gameObject.SetActive(true);
            // The gain is GetGunScore at the chosen level minus GetGunScore(0), printed with no
            // decimals.
            labelAddGunPower.text = string.Format("(+{0:F0})", _curData.wasGunInfo.GetGunScore(_levelUpLevel) - _curData.wasGunInfo.GetGunScore(0));
        }
        else
        {
            labelCurrentLevel.text = Localization.Format("CODE_LEVEL", string.Format("({0}/{1})", _levelUpLevel, _curData.wasGunInfo.MasterGun.MaxLevel));
            labelAddGunPower.gameObject.SetActive(false);
        }

        // Gold and cards are summed from the current gun_level up to _levelUpLevel - 1 in the
        // master table.
        uint needGold = MasterTable.Instance.GetGunUpgradeGold(_curData.wasGunInfo.GunGrade, _curData.wasGunInfo.gun_level, _levelUpLevel - 1);
        uint needWildCard = MasterTable.Instance.GetNeededGunCard(_curData.wasGunInfo.GunGrade, _curData.wasGunInfo.gun_level, _levelUpLevel - 1);

        // During a tutorial the buttons keep whatever state the tutorial set.
        if (!Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            // A zero gold cost means no step is selected, so the button is disabled and shows "-"
            // instead of a price.
            if (needGold == 0)
            {
                normalButtonUpgrade.IsEnabled = false;
                normalButtonUpgrade.SetForcePriceText("-", true, DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD);
            }
            else
            {
                // Both buttons are enabled only while the chosen level is within the wildcard
                // ceiling.
                wildcardButtonUpgrade.IsEnabled = _upgradableLevelWithWildcard >= _levelUpLevel;

                // The wildcard price shown is the cards needed minus the cards the gun already
                // has.
                wildcardButtonUpgrade.SetGunWildCard(_curData.wasGunInfo.GunGrade, needWildCard - _curData.wasGunInfo.gun_count);
                normalButtonUpgrade.IsEnabled = _upgradableLevelWithWildcard >= _levelUpLevel;
                normalButtonUpgrade.SetGold(needGold);
            }
        }

        // At max level the current stats are shown; otherwise the master stats of the chosen level
        // are shown as the preview.
        if (_curData.wasGunInfo.IsMaxLevel)
            gunStatUI.UpdateLevelUpGunStat(_curData.wasGunInfo.MasterGun);
        else
            gunStatUI.UpdateLevelUpGunStat(MasterTable.Instance.GetMasterGunInfo(_curData.wasGunInfo.gun_master_id, _levelUpLevel));
    }

    protected void _UpdateWASInfoPopup(MasterData.WAS_GunInfo gunInfo, SponsorGunSelectInfo selectionInfo)
    {
        _UpdatePopup(gunInfo, selectionInfo);

        // Resets to the skill tab; since that disables buttonSkill, the next call also goes to
        // UpdateSkill.
        OnSelectSkillTab();
        _UpdateSkillOrAddOn();
    }

    private void _UpdateMasterInfoPopup(MasterData.MasterGunInfo gunInfo)
    {
        labelInfoTitle.text = Localization.Get("Label_Gun_Info");
        // An unowned gun cannot be equipped, fitted with add-ons, swapped or upgraded, so these
        // controls are hidden.
        buttonEquip.gameObject.SetActive(false);
        buttonAddOn.gameObject.SetActive(false);
        levelSwapBtn.gameObject.SetActive(false);
        gunStatUI.UpdateGunStat(_curData.masterGunInfo);

        upgradebtnSelector.gameObject.SetActive(false);

        if (null != fireTypeLabel)
        {
            fireTypeLabel.text = _curData.masterGunInfo.GetLocalFireType();
        }

        if (null != reloadTypeLabel)
        {
            // Reload types other than these two leave the label text as it was.
            if (_curData.masterGunInfo.GunReloadType == GunReloadType.Add_Bullet)
                reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_AddBullet");
            else if (_curData.masterGunInfo.GunReloadType == GunReloadType.Change_Magazine)
                reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_ChangeMag");
        }

        OnSelectSkillTab();
        _UpdateSkillOrAddOn();
    }

    protected void _UpdatePopup(MasterData.WAS_GunInfo info, SponsorGunSelectInfo selectionInfo)
    {
        // EnoughCards alone decides the mode; gold is only checked for the red dot below.
        currentType = (info.EnoughCards()) ? GunInfoType.Upgrade : GunInfoType.Info;
        labelInfoTitle.text = (currentType == GunInfoType.Info) ? Localization.Get("Label_Gun_Info") : Localization.Get("Label_Upgrade");
        
        // Swapping needs the user level from GlobalValue and a gun that allows swapping.
        levelSwapBtn.isEnabled = Singleton.Singleton<LocalUserData>.Instance.user_level >= Singleton.Singleton<GlobalValue>.Instance.gun_level_swap_level_condition && info.IsSwapPossible;

        if (currentType == GunInfoType.Info)
        {
            normalButtonUpgrade.IsEnabled = false;
            normalButtonUpgrade.IsEnabled = false;

            wildcardButtonUpgrade.IsEnabled = false;
            wildcardButtonUpgrade.IsEnabled = false;
        }
        else
        {
            normalButtonUpgrade.IsEnabled = true;
            wildcardButtonUpgrade.IsEnabled = true;
        }

        // At max level the whole upgrade button group is hidden.
        upgradebtnSelector.gameObject.SetActive(!info.IsMaxLevel);

        buttonEquip.gameObject.SetActive(true);
        buttonAddOn.gameObject.SetActive(true);
        levelSwapBtn.gameObject.SetActive(true);
        // The red dot needs both enough cards and enough money.
        redDot.SetActive(info.EnoughCardsAndMoney());

        // Prices for one level step from the gun's current level; _InitLevelSlider, called at the
        // end, overwrites them for the selected level.
        MasterData.MasterGunLevelInfo gunLevelInfo = MasterTable.Instance.GetMasterGunLevelInfo(info.gun_level);
        if (gunLevelInfo != null)
        {
            normalButtonUpgrade.SetGold(gunLevelInfo.GetUpgradeGold(info.GunGrade));
            wildcardButtonUpgrade.SetGunWildCard(info.GunGrade, gunLevelInfo.GetCardCount(info.GunGrade));
        }

        // In a sponsor selection, or when the gun is already equipped, the button replaces a gun
        // instead of equipping this one.
        if (_currentGunIcon.CurrentWASGunInfo.IsEquipedGun(Singleton.Singleton<LocalUserData>.Instance) || selectionInfo != null)
        {
            labelEquip.text = Localization.Get("Label_Gun_Change");
        }
        else
        {
            labelEquip.text = Localization.Get("Label_Equip");
        }
        
        if (selectionInfo != null)
        {
            // Sponsor guns can only be changed on an all-gun day.
            buttonEquip.isEnabled = Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.IsAllGunDay;
        }
        else
        {
            buttonEquip.isEnabled = true;
        }

        if (null != fireTypeLabel)
        {
            fireTypeLabel.text = info.MasterGun.GetLocalFireType();
        }

        if (null != reloadTypeLabel)
        {
            if (info.MasterGun.GunReloadType == GunReloadType.Add_Bullet)
                reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_AddBullet");
            else if (info.MasterGun.GunReloadType == GunReloadType.Change_Magazine)
                reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_ChangeMag");
        }

        gunStatUI.UpdateGunStat(info);
        
        // N0 adds thousands separators, for example 12345 shows as "12,345".
        myWildCardAmout.text = Singleton.Singleton<LocalUserData>.Instance.GetWildCard(info.GunGrade).ToString("N0");

        // Runs last because it rewrites the upgrade prices and button states set above.
        _InitLevelSlider();
    }

    void OnUpdateGunEquipped()
    {
        // Reuses the gun-data refresh with the id of the gun this popup shows.
        OnUpdateGunData(_currentGunIcon.CurrentWASGunInfo.gun_master_id);
    }

    void OnUpdateGunData(uint gunID)
    {
        // Broadcasts for other guns, and any broadcast while showing an unowned gun, are ignored.
        if (_curData.gunID == gunID && _curData.IsOwned)
        {
            // Fetched again because the level, card count and equip state may have changed on the
            // server.
            _curData.wasGunInfo = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(_curData.wasGunInfo.gun_master_id);

            // A sponsor selection passes the sponsor's gun_slot_number; an own gun passes 0.
            _currentGunIcon.UpdateGunIcon(_curData.wasGunInfo, _curData.sponsorGunSelectInfo != null ? GunIcon.GunSlotCheckType.SponsorEquip : GunIcon.GunSlotCheckType.MyEquip, _curData.sponsorGunSelectInfo != null ? _curData.sponsorGunSelectInfo.gun_slot_number : 0);
            _UpdatePopup(_curData.wasGunInfo, _curData.sponsorGunSelectInfo);

            gunStatUI.UpdateGunStat(_curData.wasGunInfo);

            OnSelectSkillTab();
            _UpdateSkillOrAddOn();
        }
    }

    protected void _UpdateSkillOrAddOn()
    {
        // The disabled tab button marks the active tab: a disabled skill button means the skill
        // tab is showing.
        if (!buttonSkill.isEnabled)
        {
            UpdateSkill();
        }
        else
        {
            _UpdateAddOn();
        }
    }

    protected virtual void UpdateSkill()
    {
        if (loadedEquippedAddOn != null) 
            loadedEquippedAddOn.gameObject.SetActive(false);

        gunSkillUI.gameObject.SetActive(true);

        // Owned guns show skills from the player's data; unowned guns show them from the master
        // table.
        if (_curData.IsOwned)
            gunSkillUI.UpdateGunSkill(_curData.wasGunInfo);
        else
            gunSkillUI.UpdateGunSkill(_curData.masterGunInfo);
    }

    protected virtual void _UpdateAddOn()
    {
        if (loadedEquippedAddOn == null)
            loadedEquippedAddOn = PluginUtil.Instantiate(prefabEquippedAddOn, pivotEquippedAddOn);

        gunSkillUI.gameObject.SetActive(false);
        loadedEquippedAddOn.gameObject.SetActive(true);

        // Add-ons are looked up by the popup's gunID.
        loadedEquippedAddOn.SetEquippedAddOn(_curData.gunID);
    }

    public void OnSelectSkillTab()
    {
        buttonAddOn.isEnabled = true;
        // The active tab's button is disabled, which _UpdateSkillOrAddOn reads to know which tab
        // to redraw.
        buttonSkill.isEnabled = false;

        UpdateSkill();
    }

    public void OnSelectAddOnTab()
    {
        buttonAddOn.isEnabled = false;
        buttonSkill.isEnabled = true;

        _UpdateAddOn();
    }

    public void ShowGunEquipPopup()
    {
        // Sponsor guns change only on an all-gun day; an unowned, non-sponsor gun does nothing.
        if (_curData.sponsorGunSelectInfo != null)
        {
            if (Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.IsAllGunDay)
                _OnChangeSponsorGun();
        }
        else if (_curData.IsOwned)
        {
            // An equipped gun opens the picker to replace it in its slot; otherwise the equip
            // popup opens for this gun.
            if (_currentGunIcon.CurrentWASGunInfo.IsEquipedGun(Singleton.Singleton<LocalUserData>.Instance))
                OnChangeGun();
            else
                PopupManager.Open<GunEquipPopup>(_currentGunIcon, null, null, true);
        }
    }

    public void OnGunEquipDisable()
    {
        // Only the sponsor case outside an all-gun day gets a warning; other disabled taps show
        // nothing.
        if (_curData.sponsorGunSelectInfo != null)
        {
            if (Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.IsAllGunDay == false)
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Sponsor_No_Change_Gun"), SimpleInfoPopupData.SimpleInfoType.Warning);
            }
        }
    }

    public void OnChangeGun()
    {
        // The picker targets the slot the shown gun occupies and returns its choice to
        // OnSelectChangeGun.
        PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(
                                                GUN_SELECT_POPUP_TYPE.CHANGE_GUN, 
                                                _currentGunIcon.CurrentWASGunInfo.GetEquippedSlot(Singleton.Singleton<LocalUserData>.Instance), 
                                                OnSelectChangeGun, true), null, null, true
                                            );
    }

    public void OnLevelSwap()
    {
        PopupManager.Open<GunLevelSwapPopup>(_currentGunIcon.CurrentWASGunInfo, null, null, true);
    }

    public void OnLevelSwapDisable()
    {
        // Checks run in order and only the first failing reason is shown: user level first, then
        // whether the gun allows swapping.
        if (Singleton.Singleton<LocalUserData>.Instance.user_level < Singleton.Singleton<GlobalValue>.Instance.gun_level_swap_level_condition)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapButton_Disable"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if (_currentGunIcon.CurrentWASGunInfo != null && _currentGunIcon.CurrentWASGunInfo.IsSwapPossible == false)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGun_Fail_Selected"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }
    }

    private void _OnChangeSponsorGun()
    {
        if (_curData.sponsorGunSelectInfo != null)
        {
            PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.CHANGE_GUN_SPONSOR, _curData.sponsorGunSelectInfo, OnSelectChangeGun, true), null, null, true);
        }
    }

    void OnSelectChangeGun(System.Collections.Generic.List<GunSelectInfo> selectList)
    {
        // Only the first chosen gun is used, so the list needs at least one entry or the index
        // throws.
        if (_curData.sponsorGunSelectInfo != null)
        {
            _curData.sponsorGunSelectInfo.WAS_SetGun(selectList[0].gun_master_id, () =>
                {
                    Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);

                    // The sponsor path hides the loading indicator, broadcasts the sponsor change
                    // and closes inside the server callback.
                    RadioStation.SponsorUpdate(_curData.sponsorGunSelectInfo.sponsor_idx);

                    Close();
                });
        }
        else
        {
            WAS_EQUIP_GUN packet = new WAS_EQUIP_GUN();
            packet.reqData.gun_master_id = selectList[0].gun_master_id;
            // The new gun goes into the slot held by the gun this popup shows.
            packet.reqData.gun_position = (uint)_currentGunIcon.CurrentWASGunInfo.GetEquippedSlot(Singleton.Singleton<LocalUserData>.Instance);
            packet.resWasDataSuccessFn += (_packet) => { EquipGunSuccess(); };
            packet.Send();
        }
    }

    public void EquipGunSuccess()
    {
        // The broadcasts come before Close so that listeners see the new equip state.
        RadioStation.UserDataUpdated();
        RadioStation.GunEquipped();

        Close();

        Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
        SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_Gun_Change"), SimpleInfoPopupData.SimpleInfoType.Info);
    }

    public void ShowGunDescPopup()
    {
        PopupManager.Open<GunDescriptionPopup>(_currentGunIcon.CurrentWASGunInfo, null, null, true);
    }

    public void OnUpgradeGun()
    {
        // Ignores taps while a request is in flight or while its result popup is still open.
        if (_nowLevelUp)
            return;

        SendGunLevelUp();
    }

    /// <summary>
    /// 무기 강화요청을 전송함.
    /// </summary>
    void SendGunLevelUp()
    {
        // Set before anything is sent so that a second tap during the request is dropped.
        _nowLevelUp = true;

        _prevGunLevel = _currentGunIcon.CurrentWASGunInfo.gun_level;

        MasterData.GunCompanyFriendshipInfo friendshipInfo = Singleton.Singleton<LocalUserData>.Instance.GetGunCompanyFriendship(_currentGunIcon.CurrentWASGunInfo.gun_company_master_id);
        // With no friendship record the snapshot uses level 1 and 0 points.
        _prevFriendshipLevel = (uint)(friendshipInfo == null ? 1 : friendshipInfo.gun_company_friendship_level);
        _prevFriendshipPoint = (uint)(friendshipInfo == null ? 0 : friendshipInfo.gun_company_friendship_point);

        WASPacketBase packet = null;

        // A one-level step uses the plain packet with a tutorial flag; a longer jump sends the
        // target level. Example: gun_level 4 to 5 uses the first, 4 to 8 the second.
        if ( _levelUpLevel - _prevGunLevel == 1)
        {
            var packetNormal = new WAS_LEVEL_UP_GUN_WILDCARD();
            packetNormal.reqData.gun_master_id = _currentGunIcon.CurrentWASGunInfo.gun_master_id;
            packetNormal.reqData.is_tutorial = (uint)((Singleton.Singleton<TutorialManager>.Instance.isPlaying && Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.ARMORY) ? 1 : 0);
            // Wildcards are requested only when the target lies above the owned-card reach.
            // Example: reach 6, target 8 gives 1.
            packetNormal.reqData.use_wildcard = (uint)((_upgradableLevel >= _levelUpLevel) ? 0 : 1);

            packet = packetNormal;
        }
        else
        {
            packet = new WAS_LEVEL_UP_GUN_TO_WILDCARD()
            {
                reqData = {
                            gun_master_id = _currentGunIcon.CurrentWASGunInfo.gun_master_id,
                            gun_level = _levelUpLevel,
                            use_wildcard = (uint)((_upgradableLevel >= _levelUpLevel) ? 0 : 1)
                        }
            };
        }

        // Only the friendship increase is read from the custom fields; every other key reports
        // Success without being read.
        packet.resReadWasCustomDataFn += (reader, str) =>
        {
            if (str == "increase_gun_company_friendship_point")
                _increaseFriendshipPoint = LitJson.JsonMapper.ToObject<uint>(reader);

            return WasDataResult.Success;
        };

        packet.resWasDataSuccessFn += (_packet) =>
        {
            // The indicator stays on until OnAfterLevelup runs when the level-up popup closes.
            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);
            RadioStation.UserDataUpdated();
            RadioStation.GunLevelUp(_currentGunIcon.CurrentWASGunInfo.gun_master_id);

            // Attack power is only rebroadcast for the player's own guns, not for sponsor
            // selections.
            if (_curData.sponsorGunSelectInfo == null)
            {
                RadioStation.MyATKChanged();
            }

            PopupManager.Open<GunLevelUpPopup>(new GunLevelUpPopupData(_currentGunIcon.CurrentWASGunInfo.gun_master_id, _prevGunLevel, _increaseFriendshipPoint, _prevFriendshipLevel, _prevFriendshipPoint), OnAfterLevelup, null, true);
        };

        // Clearing the flag on a server error or network error lets the player try again.
        packet.resWasDataErrorFn += (_error) =>
        {
            _nowLevelUp = false;
        };

        packet.resNetErrorFn += (_packet) =>
        {
            _nowLevelUp = false;
        };

        packet.Send();
    }

    public void OnClickDisable()
    {
        // The reasons are checked in order: max level first, then a slider at or below the current
        // level, and otherwise a third message.
        if (_currentGunIcon.CurrentWASGunInfo.IsMaxLevel == true)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Max_Level"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else if (_levelUpLevel <= _currentGunIcon.CurrentWASGunInfo.gun_level)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Gun_Level_Slider"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Gun_Level_Up"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
    }

    public void OnClickGunSkillTierInfo()
    {
        PopupManager.Open<GunSkillTierInfoPopup>(_curData.gunID, null, null, true);
    }
    
    public void OnOpenGunForum()
    {
        // The indicator is hidden when the response arrives; on an error nothing else opens.
        Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Singleton.Singleton<PelvedexRequestManager>.Instance.RequestGunForumUrl(_curData.GunForumID, (result) =>
        {
            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);

            if (result.IsError == false)
            {
                PopupManager.Open<GunForumPopup>(new GunForumPopupData(_curData.gunID, result.GetURL), null, null, true);
            }
        });
    }

    public void OnWildCardLimite()
    {
        // Moves the slider to the wildcard ceiling with the same MaxLevel - 1 mapping used in
        // _InitLevelSlider.
        float ratio = (float)_upgradableLevelWithWildcard / (float)(_curData.wasGunInfo.MasterGun.MaxLevel - 1);
        levelSlider.value = ratio;
    }

    public void OnTooltipWildCard()
    {
        PopupManager.Open<TooltipPopup>(new TooltipPopupData(Localization.Get("Label_WildCard_ToolTip"), myWildCardIcon.transform.position, NGUIText.Alignment.Center), null, null, true);
    }

    public void OnCloseTooltip()
    {
        PopupManager.Close<TooltipPopup>();
    }

    void OnAfterLevelup(PopupBase _popup)
    {
        // Ends the upgrade lock set in SendGunLevelUp and hides the indicator shown on success.
        _nowLevelUp = false;

        Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
    }
}

/// <summary>
/// GunInfo팝업에서 쓰는 데이터.
/// wasGunInfo : 유저가 가진 총의 정보, masterGunInfo : 정보만 있는 nill
/// </summary>
public class GunInfoPopupData
{
    public uint gunID;
    public MasterData.WAS_GunInfo wasGunInfo;
    public GunSlot slot;
    public SponsorGunSelectInfo sponsorGunSelectInfo;
    public MasterData.MasterGunInfo masterGunInfo;

    /// <summary>
    /// Set once by the constructor from whether the player had the gun; later refreshes of
    /// wasGunInfo leave it unchanged.
    /// </summary>
    private bool _isOwned;

    /// <summary>
    /// Looks up the player's copy first; only when there is none is masterGunInfo loaded, so at
    /// most one of the two is filled.
    /// </summary>
    public GunInfoPopupData(uint id, SponsorGunSelectInfo selectionInfo = null)
    {
        gunID = id;
        wasGunInfo = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(gunID);

        sponsorGunSelectInfo = selectionInfo;

        if (wasGunInfo != null)
        {
            _isOwned = true;
            // The equipped slot is only computed for owned guns; otherwise slot keeps its default.
            slot = wasGunInfo.GetEquippedSlot(Singleton.Singleton<LocalUserData>.Instance);
        }
        else
        {
            _isOwned = false;
            masterGunInfo = MasterTable.Instance.GetMasterGunInfo(id);
        }
    }

    public bool IsOwned
    {
        get
        {
            return _isOwned;
        }
    }

    /// <summary>
    /// Reads from whichever source the constructor filled, so it relies on _isOwned matching that
    /// choice.
    /// </summary>
    public uint GunID
    {
        get
        {
            if (_isOwned)
                return wasGunInfo.gun_master_id;
            else
                return masterGunInfo.GunID;
        }
    }

    /// <summary>
    /// An owned gun reaches its forum id through its master record; an unowned one reads it from
    /// masterGunInfo directly.
    /// </summary>
    public uint GunForumID
    {
        get
        {
            if (_isOwned)
                return wasGunInfo.MasterGun.GunForumID;
            else
                return masterGunInfo.GunForumID;
        }
    }
}
