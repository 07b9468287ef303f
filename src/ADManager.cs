/*
 * Gates, shows and settles rewarded ads across a list of ad controllers. ShowAd checks the limits
 * in advertisementState, then tries each controller that reports READY. A controller that finishes
 * an ad calls RequestAdvertisementComplete, which sends the matching server request. The success
 * handlers show popups and call RefreshAdsState, whose coroutine waits for controllers to reload
 * before broadcasting AdvertisementUpdated. InitADManager loads the stored daily timestamp; until
 * then SavedDateTime stays MaxValue and no timestamp is written.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Singleton;
using MasterData;
using LitJson;

public class ADManager : Singleton<ADManager>
{
    public delegate void AdvertisementDelegate();

    private bool        _init;
    private Coroutine   _RefreshCoroutine;

    public List<AdControllerBase>       Ads;
    public WASObject_Advertisement      advertisementState;

    public bool     TestAd          = true;
    public string   TestDeviceID    = "TEST_DEVICE_ID";
    public DateTime SavedDateTime   = DateTime.MaxValue;

    public uint RemainTVRewardCount
    {
        get
        {
            if (advertisementState == null)
                return 0;

            return advertisementState.remain_tv_count;
        }
    }

    /// <summary>
    /// True only when the server flag is set and at least one TV ad remains; with zero TV ads left
    /// the flag is ignored.
    /// </summary>
    public bool IsTvRewardDoubleChance
    {
        get
        {
            if (advertisementState == null)
                return false;

            return advertisementState.is_double_reward_chance && advertisementState.remain_tv_count != 0;
        }
    }

    public void InitADManager()
    {
        if (_init)
            return;

        // Set before any work, so a repeated call returns at once.
        _init = true;

        _initManager();

        string savedTime = MafiaPlayerPrefs.GetString("AdsPushTime", string.Empty);
        if (savedTime == string.Empty)
        {
            // With no stored value, the time is backdated one day, so the first completed ad
            // writes a fresh timestamp.
            SavedDateTime = DateTime.UtcNow.AddDays(-1);
        }
        else
        {
            // If parsing fails, TryParse leaves SavedDateTime at DateTime.MinValue, so the next
            // completed ad rewrites the timestamp.
            DateTime.TryParse(savedTime, out SavedDateTime);
        }
    }

    public MasterAdvertisementMileage GetMileageData(uint step)
    {
        return MasterTable.Instance.GetMasterAdvertisementMileage(step);
    }

    private void _initManager()
    {
        // A null list skips controller init and the mileage request.
        if (Ads == null)
            return;

        for (int i = 0; i < Ads.Count; i++)
        {
            Ads[i].InitAD();
        }

        if (advertisementState.remain_mileage_count <= 0)
        {
            // A null TV reward means the success handler shows no popup and refreshes nothing.
            RequestGetMileageBonus(null);
        }
    }

    public bool CheckAdvertisement(AdRewardType rewardType, uint condition = 0)
    {
        // TestAd, true by default, skips every check below, including controller readiness.
        if (TestAd)
            return true;

        if (Singleton<TutorialManager>.Instance.CheckAvailableForced())
            return false;

        if (advertisementState == null)
            return false;

        if (rewardType == AdRewardType.TV && advertisementState.remain_tv_count == 0)
            return false;

        if (rewardType == AdRewardType.BOX_COOLTIME)
        {
            string exceptIds = Singleton<GlobalValue>.Instance.ad_box_cooltime_except_ids;
            List<string> exceptList = null;
            if (exceptIds != null)
            {
                // The ids are split on '.', e.g. "3.7" gives ["3","7"]; a condition of 7 then
                // blocks the ad.
                exceptList = new List<string>(exceptIds.Split('.'));
            }
            else
            {
                exceptList = new List<string>();
            }

            // ShowAd passes no condition, so this compares against "0".
            if (advertisementState.remain_box_cooltime_count == 0 || exceptList.Contains(condition.ToString()))
                return false;
        }

        return IsReadyAd(rewardType);
    }

    public bool IsReadyAd(AdRewardType adsType)
    {
        // True as soon as any controller is READY for this type; an empty list gives false.
        for (int i = 0; i < Ads.Count; i++)
        {
            if (Ads[i].GetState(adsType) == AdsState.READY)
                return true;
        }

        return false;
    }

    public bool ShowAd(AdRewardType rewardType = AdRewardType.TV, object param = null)
    {
        // Runs the same gating, including TestAd, with condition 0.
        if (!CheckAdvertisement(rewardType))
            return false;

        for (int i = 0; i < Ads.Count; i++)
        {
            if (Ads[i].GetState(rewardType) != AdsState.READY)
                continue;

            // A controller that fails to show lets the loop try the next READY one.
            if (Ads[i].ShowInterstitialAd(rewardType, param))
                return true;
        }

        return false;
    }

    public void RequestAdvertisementComplete(AdRewardType rewardType, object param = null)
    {
        switch (rewardType)
        {
            case AdRewardType.TV:
                RequestWatchTvAdvertisement();
                break;
            case AdRewardType.BOX_COOLTIME:
                RequestReducePvpBoxCooltime(param);
                break;
            case AdRewardType.BOX_UPGRADE:
                RequestUpgradePvpBox(param);
                break;
        }

        // Writes only when the elapsed time rounds to at least one day, e.g. 0.4 days rounds to 0
        // and keeps the old timestamp.
        if (Mathf.RoundToInt((float)(DateTime.UtcNow - SavedDateTime).TotalDays) > 0)
        {
            MafiaPlayerPrefs.SetString("AdsPushTime", DateTime.UtcNow.ToString());
            SavedDateTime = DateTime.UtcNow;
        }
    }

    private void RequestWatchTvAdvertisement()
    {
        // Captured by both lambdas: the reader fills it from "watch_ad_tv_rewards" and the success
        // handler passes it on, null if that field never arrived.
        BaseReward[] rewards = null;

        WAS_WATCH_AD_TV packet = new WAS_WATCH_AD_TV();
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // When no mileage count remains, the bonus is requested first so one popup shows TV
            // and mileage rewards together.
            if (Singleton<ADManager>.Instance.advertisementState.remain_mileage_count <= 0)
            {
                RequestGetMileageBonus(rewards);
            }
            else
            {
                AdvertisementRewardPopup.AdvertisementRewardData rewardData = new AdvertisementRewardPopup.AdvertisementRewardData(rewards, null);
                PopupManager.UpdateData<AdvertisementRewardPopup>(rewardData, null);
                RefreshAdsState(AdRewardType.TV);
            }
        };
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            if (_str.Equals("watch_ad_tv_rewards"))
            {
                rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
            }
            return WasDataResult.Success;
        };
        packet.Send(false);
    }

    private void RequestGetMileageBonus(BaseReward[] tvReward)
    {
        BaseReward[] rewards = null;

        WAS_GET_MILEAGE_BONUS packet = new WAS_GET_MILEAGE_BONUS();
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // A null tvReward, as from _initManager, claims the bonus silently with no popup or
            // refresh.
            if (tvReward != null)
            {
                AdvertisementRewardPopup.AdvertisementRewardData rewardData = new AdvertisementRewardPopup.AdvertisementRewardData(tvReward, rewards);
                PopupManager.UpdateData<AdvertisementRewardPopup>(rewardData, null);
                RefreshAdsState(AdRewardType.TV);
            }
        };
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            if (_str.Equals("mileage_rewards"))
            {
                rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
            }
            return WasDataResult.Success;
        };
        packet.Send(false);
    }

    private void RequestReducePvpBoxCooltime(object league_pvp_box_idx)
    {
        WAS_REDUCE_PVP_BOX_COOLTIME packet = new WAS_REDUCE_PVP_BOX_COOLTIME();
        // The parameter must be a boxed uint; unboxing null or any other type throws.
        packet.reqData.league_pvp_box_idx = (uint)league_pvp_box_idx;
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            InfoPopupData popupData = new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Advertisement_Box_Cooltime_Reduce_Finished"), (System.Action)null, null);
            PopupManager.Open<InfoPopup>(popupData, null, null, true);
            RefreshAdsState(AdRewardType.BOX_COOLTIME);
        };
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            return WasDataResult.Success;
        };
        packet.Send(true);
    }

    private void RequestUpgradePvpBox(object league_pvp_box_idx)
    {
        WAS_UPGRADE_PVP_BOX packet = new WAS_UPGRADE_PVP_BOX();
        packet.reqData.league_pvp_box_idx = (uint)league_pvp_box_idx;
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            RefreshAdsState(AdRewardType.BOX_UPGRADE);
        };
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            return WasDataResult.Success;
        };
        packet.Send(true);
    }

    public void RefreshAdsState(AdRewardType adsType)
    {
        if (_RefreshCoroutine != null)
        {
            // Only one wait runs at a time; the newest request replaces the pending one.
            StopCoroutine(_RefreshCoroutine);
            _RefreshCoroutine = null;
        }

        _RefreshCoroutine = StartCoroutine(WaitAdsState(adsType));
    }

    private IEnumerator WaitAdsState(AdRewardType adsType)
    {
        // Already ready: broadcast immediately without waiting a frame.
        if (IsReadyAd(adsType))
        {
            RadioStation.AdvertisementUpdated();
            yield break;
        }

        bool AvailableWaitingAd = false;
        float passingTime = 0f;

        do
        {
            for (int i = 0; i < Ads.Count; i++)
            {
                if (Ads[i].GetState(adsType) == AdsState.WAITING)
                {
                    // The flag is never cleared, so once any controller has reported WAITING the
                    // loop keeps yielding until about 3 seconds of frame time pass.
                    AvailableWaitingAd = true;
                    break;
                }
            }

            // With no WAITING controller on the first pass, this single frame is the only delay
            // before the broadcast.
            yield return null;
            passingTime += Time.deltaTime;
        }
        while (AvailableWaitingAd && passingTime < 3f);

        RadioStation.AdvertisementUpdated();
    }
}
