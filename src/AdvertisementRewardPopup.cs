/*
 * Drives a TV-advertisement reward popup in two phases: an info phase on opening and a reward
 * phase when reward data arrives after an ad is watched. OnOpenEnter loads the current mileage
 * step from ADManager and fills the gauge, labels and step reward icon. OnShowAdvertisement asks
 * ADManager to show an ad and, on success, waits for the RadioStation advertisement-updated event
 * to switch the UI to the continue look. OnUpdateData then fills the reward grid and passes its
 * cells to a PlayMaker FSM. MileageAction animates the gauge in a second FSM from PrevMileageCount
 * to the new mileage, and SlideActionDone settles the gauge and icon on the current step; both
 * rely on NowMileageData and PrevMileageData being set first.
 */
using MafiaPacket;
using UnityEngine;

public class AdvertisementRewardPopup : PopupBase
{
    /// <summary>
    /// Rewards handed to OnUpdateData; MileageReward may be null, which InitRewardContinueType
    /// treats as no mileage reward this round.
    /// </summary>
    public class AdvertisementRewardData
    {
        public MasterData.BaseReward[] TvRewards;
        public MasterData.BaseReward[] MileageReward;

        public AdvertisementRewardData(MasterData.BaseReward[] tv, MasterData.BaseReward[] mileage)
        {
            TvRewards = tv;
            MileageReward = mileage;
            
        }
    }

    public UILabel UpperTitleLabel;
    public UILabel UpperInfoLabel;
    
    public UITexture MileageReward;

    public GameObject DefalutCenterImage;
    public GameObject JackImage;
    public GameObject DoubleChanceUI;

    public UIButton WatchingBtn;
    public UILabel WatchingBtnLabel;

    public MafiaSlider MileageSlide;
    public AdvertisementRewardGrid grid;
    public PlayMakerFSM ActionControlFSM;
    public PlayMakerFSM SlideActionFSM;
    public UILabel MileageDescLabel;
    

    /// <summary>
    /// Mileage step currently shown; reloaded from ADManager in both phases.
    /// </summary>
    MasterData.MasterAdvertisementMileage NowMileageData;
    /// <summary>
    /// Step shown before the latest reward, kept so the slide can use its maximum when the step has
    /// advanced.
    /// </summary>
    MasterData.MasterAdvertisementMileage PrevMileageData;
    /// <summary>
    /// Gauge value the next MileageAction slide starts from.
    /// </summary>
    uint PrevMileageCount;

    Coroutine sliderAction;
    AdvertisementRewardData rewards;
    #region Popup Methods

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);
        // Back button on this popup returns to the lobby through OnExit.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnExit));
        
        // Cleared so steps from an earlier opening are not carried over; InitRewardInfoType
        // reloads the current one.
        PrevMileageData = null;
        NowMileageData = null;

        InitRewardInfoType();
        
    }

    public override void OnUpdateData(object data)
    {
        base.OnUpdateData(data);

        // data must be an AdvertisementRewardData; any other type makes this cast throw.
        var rdata = (AdvertisementRewardData)data;
        
        InitRewardContinueType(rdata);
        
    }

    public void OnExit()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    public void InitRewardInfoType()
    {
   
        NowMileageData = Singleton<ADManager>.Instance.GetMileageData(Singleton<ADManager>.Instance.advertisementState.mileage_reward_step);

        grid.ClearChilds();
        
        UpperTitleLabel.text    = Localization.Get("Advertisement_Tv_UI_Title");
        UpperInfoLabel.text     = Localization.Get("Advertisement_Tv_UI_Message");
        WatchingBtnLabel.text   = Localization.Get("Advertisement_Tv_UI_Btn_Play");

        if(MileageDescLabel != null)
            MileageDescLabel.text = Localization.Format("Advertisement_Tv_UI_Message_Mileage", NowMileageData.NeedMileage);

        // The step's need minus the remaining count, i.e. the count already reached: need 10 with
        // 3 remaining gives 7, shown as 7 of 10.
        var remainMileage = NowMileageData.NeedMileage - Singleton<ADManager>.Instance.advertisementState.remain_mileage_count;

        var maxMileageCount = NowMileageData.NeedMileage;

        // Becomes the start point of the first MileageAction slide.
        PrevMileageCount = remainMileage;
        

        MileageSlide.SetValueWithLabel(remainMileage, maxMileageCount, Localization.Format("Advertisement_Tv_UI_Message_Mileage_Count", remainMileage, maxMileageCount));
        InitMileageReward(NowMileageData.Step);
        
        // Info look: default center image, and the watch button enabled only while a TV ad can be
        // shown.
        CommonInit(false);

        
    }

    public void InitRewardContinueType(AdvertisementRewardData data)
    {

        rewards = data;
        // Current step moves to previous before reloading, because the reward may have advanced
        // the step and MileageAction needs both maxima.
        PrevMileageData = NowMileageData;
        NowMileageData = Singleton<ADManager>.Instance.GetMileageData(Singleton<ADManager>.Instance.advertisementState.mileage_reward_step);

        // TV rewards come first and mileage rewards are appended, so the mileage reward is always
        // the last cell.
        var rewardsBaseReward = new System.Collections.Generic.List<MasterData.BaseReward>(rewards.TvRewards);
        if(rewards.MileageReward != null)
            rewardsBaseReward.AddRange(rewards.MileageReward);

        grid.UpdateCells(rewardsBaseReward);

        if (rewards.MileageReward != null)
            ActionControlFSM.FsmVariables.FindFsmGameObject("MileageReward").Value = grid.cellList[rewardsBaseReward.Count - 1].gameObject;
        else
            ActionControlFSM.FsmVariables.FindFsmGameObject("MileageReward").Value = null;

        // Only one or two TV rewards are wired to the FSM; other counts leave Reward1 and Reward2
        // at their earlier values.
        if (rewards.TvRewards.Length == 1)
        {
            ActionControlFSM.FsmVariables.FindFsmGameObject("Reward1").Value = grid.cellList[0].gameObject;
            ActionControlFSM.FsmVariables.FindFsmGameObject("Reward2").Value = null;
        } else if (rewards.TvRewards.Length == 2)
        {
            ActionControlFSM.FsmVariables.FindFsmGameObject("Reward1").Value = grid.cellList[0].gameObject;
            ActionControlFSM.FsmVariables.FindFsmGameObject("Reward2").Value = grid.cellList[1].gameObject;
        }


        UpperTitleLabel.text = Localization.Get("Advertisement_Tv_Reward_UI_Title");
        UpperInfoLabel.text = Localization.Get("Advertisement_Tv_Reward_UI_Sub_Title");
        WatchingBtnLabel.text = Localization.Get("Advertisement_Tv_Reward_UI_Btn_Continu");
       
    }

    /// <summary>
    /// Shared by both phases; isContinueType swaps the default center image for the jack image.
    /// </summary>
    private void CommonInit(bool isContinueType)
    {
        bool activeAd = Singleton<ADManager>.Instance.CheckAdvertisement(AdRewardType.TV);
        // Double chance is shown only when an ad is available and ADManager reports the
        // double-chance flag.
        DoubleChanceUI.SetActive(activeAd && Singleton<ADManager>.Instance.IsTvRewardDoubleChance);
        WatchingBtn.isEnabled = activeAd;

        DefalutCenterImage.SetActive(!isContinueType);
        JackImage.SetActive(isContinueType);
    }

    public void MileageAction()
    {
        if(sliderAction != null)
        {
            StopCoroutine(sliderAction);
            sliderAction = null;
        }

        // Nothing to animate until a mileage step has been loaded.
        if(NowMileageData == null)
            return;

        // IsStepChange is true when the new tv_mileage is below the start value, e.g. start 9 and
        // new mileage 1; the FSM also receives both step maxima for that case.
        PlayMakerFSMEx.SetBoolValue(SlideActionFSM, "IsStepChange", (Singleton<ADManager>.Instance.advertisementState.tv_mileage < PrevMileageCount));

        SlideActionFSM.FsmVariables.FindFsmFloat("StartValue").Value        = PrevMileageCount;
        SlideActionFSM.FsmVariables.FindFsmFloat("EndValue").Value          = Singleton<ADManager>.Instance.advertisementState.tv_mileage;
        SlideActionFSM.FsmVariables.FindFsmFloat("PreMaxValue").Value       = PrevMileageData.NeedMileage;
        SlideActionFSM.FsmVariables.FindFsmFloat("NowMaxValue").Value       = NowMileageData.NeedMileage;
        PlayMakerFSMEx.SetGameObjectValue(SlideActionFSM, "SliderObject", MileageSlide.gameObject);
        SlideActionFSM.SendEvent("SlideActionStart");
        
        ActionControlFSM.SendEvent("SlideActionProgressing");

        // Updated as soon as the slide starts, so the next slide begins from this result; same
        // formula as in InitRewardInfoType.
        PrevMileageCount = NowMileageData.NeedMileage - Singleton<ADManager>.Instance.advertisementState.remain_mileage_count;


    }

    /// <summary>
    /// Ends the slide and snaps gauge, labels and reward icon to the values of the current step.
    /// </summary>
    public void SlideActionDone()
    {
        ActionControlFSM.SendEvent("SlideActionAllDone");
        var remainMileage = NowMileageData.NeedMileage - Singleton<ADManager>.Instance.advertisementState.remain_mileage_count;
        var maxMileageCount = NowMileageData.NeedMileage;
        MileageSlide.SetValueWithLabel(remainMileage, maxMileageCount, Localization.Format("Advertisement_Tv_UI_Message_Mileage_Count", remainMileage, maxMileageCount));

        if (MileageDescLabel != null)
            MileageDescLabel.text = Localization.Format("Advertisement_Tv_UI_Message_Mileage", NowMileageData.NeedMileage);

        InitMileageReward(NowMileageData.Step);

    }

    public void InitMileageReward(uint step)
    {
        // Step data gives the two reward types, which select the reward table entry whose icon is
        // shown.
        MasterData.MasterAdvertisementMileage mileageData = Singleton<ADManager>.Instance.GetMileageData(step);
        MasterData.MasterRewardTable master = MasterTable.Instance.GetMasterRewardInfo(mileageData.RewardType1, mileageData.RewardType2);
        MileageReward.mainTexture = master.GetRewardIcon();
    }

    public override void OnOpenEnd()
    {
        base.OnOpenEnd();
    }

    public override void OnCloseEnd()
    {
        base.OnCloseEnd();
        rewards = null;
        // Any running slide coroutine is stopped so it cannot touch the closed popup.
        if (sliderAction != null)
        {
            StopCoroutine(sliderAction);
            sliderAction = null;
        }
    }

    private void OnActionStartAds()
    {
        // Unsubscribes itself first, so later advertisement updates don't replay the reward
        // action.
        RadioStation.OnAdvertisementUpdated -= OnActionStartAds;
        
        ActionControlFSM.SendEvent("AdsRewardActionStart");

        Singleton<CEO>.Instance.ShowLoadingIndicator(false);

        // Switches to the continue look and re-checks whether another ad can be shown.
        CommonInit(true);

        
    }

    public void OnShowAdvertisement()
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);

        // On failure the loading indicator is hidden and no listener is added; on success it stays
        // until OnActionStartAds hides it.
        bool success = Singleton<ADManager>.Instance.ShowAd(AdRewardType.TV);
        if (false == success)
        {
            Singleton<CEO>.Instance.ShowLoadingIndicator(false);
        }else
            RadioStation.OnAdvertisementUpdated += OnActionStartAds;

    }

    #endregion Popup Methods
}
