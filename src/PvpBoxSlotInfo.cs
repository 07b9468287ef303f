/*
 * Drives the detail panel for one PvP box slot. UpdateBox reads the slot's box and compares it
 * with the box currently opening to pick one of three views. With no box opening, it shows the
 * full cooldown and upgrade options; with this slot opening, it shows a live countdown with
 * instant-open and ad buttons; with another slot opening, it shows the waiting view. Button
 * handlers send server requests to start, upgrade, reset the cooldown or open the box, then raise
 * RadioStation events on success. A successful cooldown reset goes straight on to opening the box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = MafiaDebug.Debug;

public class PvpBoxSlotInfo : MonoBehaviour
{
    /// <summary>
    /// Indexes for pvpBoxStatusSelector, one for each branch of UpdateBox.
    /// </summary>
    private enum PvPBoxStatus
    {
        Normal,
        Opening,
        OpeningOther
    }

    /// <summary>
    /// Indexes for openingBoxSelector within the Opening view.
    /// </summary>
    private enum PvPBoxOpeningStatus
    {
        Opening,        
        OpenComplete,
    }

    public PrefabPvpBoxInfo pvpBoxInfo;
    public ObjectSelector pvpBoxStatusSelector;
    public UILabel labelNormalTime;
    public UILabel labelOpeningTime;

    public MafiaNewBuyButton buttonOpenImm;
    public ObjectSelector openingBoxSelector;

    public GameObject AdBtn;
    public UILabel AdBtnLabel;

    public PvpBoxUpgradeChecker pvpBoxUpgrade;
    public MafiaNewBuyButton buttonBoxUpgradeRuby;

    public GameObject objectBoxChangeEffect;

    private uint _currentBoxSlot;
    /// <summary>
    /// The server time at which the opening box can be opened; it is read every frame while
    /// _updateMyTime is set.
    /// </summary>
    private DateTime _boxOpenTime;
    private bool _updateMyTime;

    private uint _currentBoxIdx;
    private uint _currentBoxGrade;

    /// <summary>
    /// These two flags guard against sending the same request twice, and each UpdateBox call clears
    /// them.
    /// </summary>
    private bool _cooltimeReset;
    private bool _getReward;
    /// <summary>
    /// Set by OnClickBoxUpgradeAD so that the next UpdateBox plays the change effect once.
    /// </summary>
    private bool _boxUpgradeAD;

    public void OnEnable()
    {
        RadioStation.OnAdvertisementUpdated += UpdateCurrentBox;
        objectBoxChangeEffect.SetActive(false);
        _boxUpgradeAD = false;
    }
    public void OnDisable()
    {
        RadioStation.OnAdvertisementUpdated -= UpdateCurrentBox;
        _boxUpgradeAD = false;
    }

    public void UpdateBox(uint boxSlot)
    {
        // The first UpdateBox after an upgrade ad plays the change effect, for example a call from
        // the OnAdvertisementUpdated subscription.
        if(_boxUpgradeAD)
        {
            StopAllCoroutines();
            StartCoroutine(_PlayUpgradeEffect());
            _boxUpgradeAD = false;
        }

        _cooltimeReset = false;
        _getReward = false;
        _currentBoxSlot = boxSlot;
        // The callbacks are assigned again on each call and use the current slot's fields, so they
        // act on the slot passed last.
        buttonOpenImm.callBack = OnClickOpenImmediately;
        buttonOpenImm.callBackEnd = OnClickOpenImmediatelyFail;
        buttonBoxUpgradeRuby.callBack = OnClickBoxUpgrade;

        var localUserPvPBox = LocalUserData.Instance.GetPvPBoxInfo(_currentBoxSlot);
        _currentBoxIdx = localUserPvPBox.league_pvp_box_idx;

        MasterData.MasterLeaguePvPBox pvpBox = localUserPvPBox.MasterData;
        pvpBoxInfo.Instance.UpdatePvpBoxInfo(pvpBox);

        var openingBox = LocalUserData.Instance.GetOpeningPvPBox();
        //비어 있는 자리
        if (openingBox == null)
        {
            pvpBoxStatusSelector.Select((int)PvPBoxStatus.Normal);
            TimeSpan time = new TimeSpan(0, 0, pvpBox.Cooltime);
            labelNormalTime.text = PluginUtil.TimeToString(time, 2);

            pvpBoxUpgrade.gameObject.SetActive(true);
            pvpBoxUpgrade.CheckBoxUpgrade(localUserPvPBox);
            buttonBoxUpgradeRuby.SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, pvpBox.UpgradePrice);
        }
        //내가 진행중인 함.
        else if (openingBox.league_pvp_box_slot == _currentBoxSlot)
        {
            pvpBoxStatusSelector.Select((int)PvPBoxStatus.Opening);

            _boxOpenTime = openingBox.league_pvp_box_openable_datetime;

            // If time is still left, Update keeps the countdown running; otherwise the box shows
            // as ready at once.
            if (Util.GetTimeDiffFromServer(_boxOpenTime).TotalSeconds > 0)
            {
                _updateMyTime = true;
                openingBoxSelector.Select((int)PvPBoxOpeningStatus.Opening);
                UpdateAdBtn();
            }
            else _UpdateMyBoxComplete();

            // Upgrades are hidden while this box is opening.
            pvpBoxUpgrade.gameObject.SetActive(false);
        }
        //그외 오픈되거나 오픈할수 없는 자리
        else
        {
            pvpBoxStatusSelector.Select((int)PvPBoxStatus.OpeningOther);

            pvpBoxUpgrade.gameObject.SetActive(true);
            pvpBoxUpgrade.CheckBoxUpgrade(localUserPvPBox);
            buttonBoxUpgradeRuby.SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, pvpBox.UpgradePrice);
        }
    }


    void UpdateAdBtn()
    {
        var localUserPvPBox = LocalUserData.Instance.GetPvPBoxInfo(_currentBoxSlot);
        // The ad button shows only if a cooldown ad is available for this box's master id. The
        // label gives the cut in minutes, so 1800 seconds shows as 30.
        AdBtn.SetActive(ADManager.Instance.CheckAdvertisement(AdRewardType.BOX_COOLTIME, localUserPvPBox.league_pvp_box_master_id));
        AdBtnLabel.text = Localization.Format("Advertisement_Box_Cooltime_Btn_Reduce_Cooltime",
            GlobalValue.Instance.ad_box_cooltime_reduce_sec / 60);
    }

    void Update()
    {
        if (_updateMyTime) _UpdateMyBoxTime();
    }

    void _UpdateMyBoxTime()
    {
        // This runs every frame: the label and the instant-open gem price follow the time left,
        // and at zero the view switches to complete and the ticking stops.
        var time = Util.GetTimeDiffFromServer(_boxOpenTime);
        if (time.TotalSeconds > 0)
        {
            labelOpeningTime.text = PluginUtil.TimeToString(time, 2);
            uint gem = GlobalValue.Instance.GetPvPBoxCoolTimeGem(time);
            buttonOpenImm.SetCash(gem);
        }
        else
            _UpdateMyBoxComplete();
    }

    void _UpdateMyBoxComplete()
    {
        _updateMyTime = false;
        openingBoxSelector.Select((int)PvPBoxOpeningStatus.OpenComplete);
        labelOpeningTime.text = Localization.Get("Label_PvP_Box_Reward_Desc");
    }

    public void OnClickOpen()
    {
        var was = new WAS_START_LEAGUE_PVP_BOX();
        was.reqData.league_pvp_box_idx = _currentBoxIdx;
        // On success, this closes the popup and tells listeners to refresh user data, boxes and
        // the action guide.
        was.resWasDataSuccessFn += _packet =>
            {               
                RadioStation.UserDataUpdated();
                RadioStation.PvPBoxUpdate();
                CEO.Instance.ShowLoadingIndicator(false);
                PopupManager.Close<PvPBoxInfoPopup>();
                RadioStation.ActionGuideRefresh();
            };
        was.Send();
    }



    public void OnClickShowAD()
    {
        // With no cooldown ad available, this shows a warning and stops before the loading
        // indicator appears.
        if (!ADManager.Instance.CheckAdvertisement(AdRewardType.BOX_COOLTIME, 0)) 
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Advertisement_Tv_Error_Message_No_News"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        CEO.Instance.ShowLoadingIndicator(true);
        var ret = ADManager.Instance.ShowAd(AdRewardType.BOX_COOLTIME, _currentBoxIdx);
        // The indicator is hidden here only if ShowAd returns false; UpdateCurrentBoxTime also
        // hides it.
        if (!ret)
        {
            // 광고보기 실패
            CEO.Instance.ShowLoadingIndicator(false);
        }
    }
    public void OnClickBoxUpgradeAD()
    {
        CEO.Instance.ShowLoadingIndicator(true);

        // If either check fails, it hides the indicator and warns. On success it only sets
        // _boxUpgradeAD, so the effect waits for the next UpdateBox.
        bool ret = ADManager.Instance.CheckAdvertisement(AdRewardType.BOX_UPGRADE);
        if (ret)
        {
            ret = ADManager.Instance.ShowAd(AdRewardType.BOX_UPGRADE, _currentBoxIdx);
        }

        if (!ret)
        {
            CEO.Instance.ShowLoadingIndicator(false);
            // 광고보기 실패
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Advertisement_Tv_Error_Message_No_News"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        _boxUpgradeAD = true;
        return;
    }
    public void OnClickBoxUpgrade()
    {
        var was = new WAS_UPGRADE_PVP_BOX_BY_GEM();
        was.reqData.league_pvp_box_idx = _currentBoxIdx;
        // Any custom field in the reply is accepted and ignored.
        was.resReadWasCustomDataFn += (_reader, _str) => 
        {
            return WasDataResult.Success;
        };
        was.resWasDataSuccessFn += _packet =>
        {
            // Redraws this slot first, then notifies other listeners, then restarts the one-second
            // change effect.
            UpdateCurrentBox();
            RadioStation.UserDataUpdated();
            RadioStation.PvPBoxUpdate();

            StopAllCoroutines();
            StartCoroutine(_PlayUpgradeEffect());
        };
        was.Send();
    }
    IEnumerator _PlayUpgradeEffect()
    {
        objectBoxChangeEffect.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        objectBoxChangeEffect.SetActive(false);
    }

    /// <summary>
    /// Hides the loading indicator, reloads this slot's openable time, and redraws the countdown
    /// without waiting for the next frame.
    /// </summary>
    void UpdateCurrentBoxTime()
    {
        CEO.Instance.ShowLoadingIndicator(false);
        var localUserPvPBox = LocalUserData.Instance.GetPvPBoxInfo(_currentBoxSlot);
        _boxOpenTime = localUserPvPBox.league_pvp_box_openable_datetime;

        _UpdateMyBoxTime();
    }

    void UpdateCurrentBox()
    {
        UpdateBox(_currentBoxSlot);
    }

    #region Reset Cooltime

    void OnClickOpenImmediately()
    {
        _SendResetCoolTime();
    }

    /// <summary>
    /// Assigned as buttonOpenImm.callBackEnd, and it only closes the box info popup.
    /// </summary>
    void OnClickOpenImmediatelyFail()
    {
        PopupManager.Close<PvPBoxInfoPopup>();
    }

    void _SendResetCoolTime()
    {
        // One reset per UpdateBox; a request that doesn't succeed leaves the flag set until the
        // next UpdateBox.
        if (_cooltimeReset)
            return;

        _cooltimeReset = true;
        CEO.Instance.ShowLoadingIndicator(true);
        var was = new WAS_RESET_COOLTIME_LEAGUE_PVP_BOX();
        was.reqData.league_pvp_box_idx = _currentBoxIdx;
        was.resWasDataSuccessFn += _packet =>
        {
            RadioStation.UserDataUpdated();
            RadioStation.ActionGuideRefresh();
            // A successful reset goes straight into OnClickGetReward, so instant open skips the
            // wait and collects the rewards in one step.
            OnClickGetReward();
        };

        was.Send(false);
    }

    #endregion

    #region Reward

    public void OnClickGetReward()
    {
        // Sends once per UpdateBox, the same way _cooltimeReset does.
        if (_getReward)
            return;
        _getReward = true;

        var localUserPvPBox = LocalUserData.Instance.GetPvPBoxInfo(_currentBoxSlot);
        // The grade is saved now for the gacha popup that the reply shows.
        _currentBoxGrade = localUserPvPBox.league_pvp_box_grade;

        // Currency updates stay paused during the request, and the error and network-error
        // handlers resume them.
        RadioStation.SetStopCurrencyUpdate(true);

        var was = new WAS_OPEN_LEAGUE_PVP_BOX();
        was.reqData.league_pvp_box_idx = _currentBoxIdx;
        was.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "league_pvp_box_rewards":
                        {
                            var rewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
                            SLUD.SaveNewRewardData(rewards);

                            GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.PvpBox, _currentBoxGrade);
                        }
                        break;
                }

                return WasDataResult.Success;
            };

        was.resWasDataSuccessFn += _packet =>
            {
                RadioStation.UserDataUpdated();
                RadioStation.PvPBoxUpdate();
                RadioStation.UpdateTotalReward();

                PopupManager.Close<PvPBoxInfoPopup>();
            };

        was.resWasDataErrorFn += _packet =>
            {
                RadioStation.SetStopCurrencyUpdate(false);
            };

        was.resNetErrorFn += _packet =>
            {
                RadioStation.SetStopCurrencyUpdate(false);
            };

        was.Send();
    }

    #endregion
}
