/*
 * Plays the reward reveal after a box or reward grant. ShowGachaPopup wraps the rewards into
 * GachaPopupData and opens the popup. OnOpenEnd starts ShowResult, which runs each data entry in
 * turn through the no-box or the box sequence and then closes the popup. The sequences and OnNext
 * share _gachaState, _pressSkip and _pressNext: the coroutines poll these flags, some with
 * timeouts, and OnNext, reached from the UI or the back button, sets them by the current state.
 * The card prefabs are initialized in OnOpenEnter, before the sequence uses their Instance.
 */
using MafiaDebug;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GachaPopup : PopupBase
{
    public GameObject rootNoBoxReward = null;
    public GameObject rootBoxReward = null;

    public GameObject rootBox = null;

    public GameObject noBoxRewardUIRoot = null;
    public GachaRewardInfo noBoxRewardInfo = null;
    public PrefabRewardCard prefabNoBoxRewardCard = null;

    public GameObject boxRewardUIRoot = null;
    public GachaRewardInfo boxRewardInfo = null;
    public PrefabGunIcon prefabGunIcon = null;
    public PrefabMemberCard prefabMemberCard = null;
    public PrefabAccessoryCard prefabAccessoryCard = null;
    public PrefabGunAddonCard prefabGunAddOnCard = null;
    public PrefabRewardCard prefabRewardCard = null;
    public PrefabGachaBoxMaker prefabBoxMaker = null;

    public Animator gachaInfoAnimator = null;
    public GachaRewardCount gachaCount = null;

    public GradeObjectParticleSystem openEffect = null;
    public GradeObjectParticleSystem gunEffect = null;
    
    public GameObject objectNewReward = null;

    public UILabel labelRemainCount = null;
    public UILabel labelWinCount = null;

    public float timeForApear;

    /// <summary>
    /// Seconds to wait after the box's disappear animation starts, before the box sequence returns.
    /// </summary>
    public float timeForDisapear;

    public float timeForNext;

    /// <summary>
    /// Seconds after a reward pops before the info stage ends on its own, counted from
    /// _timeLastGunPop.
    /// </summary>
    public float timeForGauge;

    /// <summary>
    /// Set from the open data; OnOpenEnter filters each entry's reward list.
    /// </summary>
    GachaPopupData[] _popupData = null;

    /// <summary>
    /// Read by OnNext to decide what a tap does. It starts as GachaEnd, so a tap before the
    /// sequence only sets _pressNext.
    /// </summary>
    GachaState _gachaState = GachaState.GachaEnd;

    /// <summary>
    /// Set by OnNext outside the open and info stages. Each wait clears it just before polling, so
    /// an earlier tap never carries over to the next reward.
    /// </summary>
    bool _pressNext = false;

    /// <summary>
    /// Ends the current timed wait, either through OnNext or through the wait itself once its
    /// timeout passes.
    /// </summary>
    bool _pressSkip = false;

    /// <summary>
    /// True only while the first reward of a box is opening, which lets OnNext turn that skip into
    /// BoxOpenSkipped.
    /// </summary>
    bool _firstOpen = false;

    /// <summary>
    /// Time.time when the current box reward was shown; only the box sequence sets it.
    /// </summary>
    float _timeLastGunPop = 0.0f;

    /// <summary>
    /// Animator trigger hashes, computed once in Awake.
    /// </summary>
    int _trigSkip;

    int _trigReward;

    /// <summary>
    /// Stages of one reward reveal. BoxOpenSkipped is entered only when the first box open is
    /// skipped, and it adds the skip delay before the reward appears.
    /// </summary>
    enum GachaState
    {
        GachaStart = 0,
        StartBoxOpen = 1,
        BoxOpenSkipped = 2,
        ShowGachaInfo = 3,
        WaitForNextGacha = 4,
        GachaEnd = 5,
    }

    protected override void Awake()
    {
        base.Awake();

        // Hashed once, so later SetTrigger calls pass ints instead of names.
        _trigSkip = Animator.StringToHash("TrigSkip");
        _trigReward = Animator.StringToHash("TrigReward");
    }

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // A direct cast, so data must be a GachaPopupData array. Each entry's list is then
        // replaced by the rewards with an amount above zero; amounts [5, 0, 2] keep two rewards.
        // This changes the caller's GachaPopupData objects.
        _popupData = (GachaPopupData[])data;

        for (int i = 0; i < _popupData.Length; i++)
            _popupData[i].gachaRewards = _popupData[i].gachaRewards.Where(x => x.amount > 0).ToList();

        // The prefabs are initialized here, before OnOpenEnd starts the sequence that reads their
        // Instance.
        _LoadResource();

        base.OnOpenEnter(data, callback);
    }

    public static void ShowGachaPopup(MasterData.BaseReward[] rewards, DefsBox.BoxType boxType, uint boxIndex = 0, int winCount = -1, System.Action openCallback = null)
    {
        // The loading indicator and the notification stop are undone by the two callbacks passed
        // to Open below.
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Singleton<NotificationManager>.Instance.SetNotificationStop(true);

        GachaPopupData[] gachaData = new GachaPopupData[]
        {
            new GachaPopupData(rewards, boxType, boxIndex, winCount)
        };

        // The first lambda hides the loading indicator and then runs openCallback. The second
        // plays the currency animation and lifts the notification stop.
        PopupManager.Open<GachaPopup>(gachaData
                                        , (x) =>
                                        {
                                            Singleton<CEO>.Instance.ShowLoadingIndicator(false);
                                            if (openCallback != null)
                                                openCallback();
                                        },
                                           (x) =>
                                           {
                                               RadioStation.DoCurrencyAnimation();
                                               Singleton<NotificationManager>.Instance.SetNotificationStop(false);
                                           },
                                           true);
    }

    public override void OnOpenEnd()
    {
        _StartGacha();
    }

    void _StartGacha()
    {
        // Starts the full reveal; the coroutine runs until ShowResult closes the popup.
        StartCoroutine(ShowResult());
    }

    void _LoadResource()
    {
        prefabGunIcon.InitPrefab();
        prefabMemberCard.InitPrefab();
        prefabAccessoryCard.InitPrefab();
        prefabGunAddOnCard.InitPrefab();
        prefabRewardCard.InitPrefab();
        prefabBoxMaker.InitPrefab();
    }

    int CompareRewards(MasterData.BaseReward left, MasterData.BaseReward right)
    {
        // Puts GUN rewards before every other type. Two rewards of the same type, or of two
        // non-gun types, compare equal. For example, (GUN, MEMBER) gives -1, (MEMBER, GUN) gives 1
        // and (MEMBER, ACCESSORY) gives 0.
        if (left.RewardType == right.RewardType)
            return 0;

        if (left.RewardType == DefsReward.RewardType.GUN)
            return -1;

        if (right.RewardType == DefsReward.RewardType.GUN)
            return 1;

        return 0;
    }

    void _UpdateRewardCard(MasterData.BaseReward reward)
    {
        // All five card kinds are hidden first, so only the one that matches this reward's type is
        // left showing.
        prefabRewardCard.gameObject.SetActive(false);
        prefabMemberCard.gameObject.SetActive(false);
        prefabAccessoryCard.gameObject.SetActive(false);
        prefabGunAddOnCard.gameObject.SetActive(false);
        prefabGunIcon.gameObject.SetActive(false);

        switch (reward.RewardType)
        {
            case DefsReward.RewardType.GUN:
                prefabGunIcon.gameObject.SetActive(true);
                // A gun or member ID missing from local user data shows a warning popup instead of
                // filling the card, and the card object stays active.
                var weaponInfo = Singleton<LocalUserData>.Instance.GetGunInfo(reward.type2);
                if (weaponInfo != null)
                {
                    if (prefabGunIcon.Instance != null)
                        prefabGunIcon.Instance.UpdateGunIcon(weaponInfo);
                }
                else
                    SimpleInfoPopup.ShowSimpleInfo(string.Format("Invalid Gun - ID :{0}", reward.type2), SimpleInfoPopupData.SimpleInfoType.Warning);
                break;
            case DefsReward.RewardType.MEMBER:
                prefabMemberCard.gameObject.SetActive(true);
                var memberInfo = Singleton<LocalUserData>.Instance.GetMemberInfo(reward.type2);
                if (memberInfo == null)
                    SimpleInfoPopup.ShowSimpleInfo(string.Format("Invalid Member - ID :{0}", reward.type2), SimpleInfoPopupData.SimpleInfoType.Warning);
                else if (prefabMemberCard.Instance != null)
                    prefabMemberCard.Instance.Init(memberInfo);
                break;
            case DefsReward.RewardType.ACCESSORY:

                prefabAccessoryCard.gameObject.SetActive(true);
                if (prefabAccessoryCard.Instance != null)
                    prefabAccessoryCard.Instance.UpdateMyAccessoryCard(reward.type2, false);

                break;
            case DefsReward.RewardType.GUN_ADDON:

                prefabGunAddOnCard.gameObject.SetActive(true);
                if (prefabGunAddOnCard.Instance != null)
                    prefabGunAddOnCard.Instance.UpdateMyGunAddOnCard(reward.type2, false);

                break;
            // Every other reward type uses the generic reward card.
            default:
                prefabRewardCard.gameObject.SetActive(true);
                if (prefabRewardCard.Instance != null)
                    prefabRewardCard.Instance.SetReward(reward);
                break;
        }

        // Gauges are turned off on every card instance that exists, not only on the one shown.
        _EnableGauge(false);
    }

    void _EnableGauge(bool enable)
    {
        // Any card whose Instance is null is skipped.
        if (prefabGunIcon.Instance != null)
            prefabGunIcon.Instance.EnableGauge(enable);
        if (prefabMemberCard.Instance != null)
            prefabMemberCard.Instance.EnableGauge(enable);
        if (prefabAccessoryCard.Instance != null)
            prefabAccessoryCard.Instance.EnableGauge(enable);
        if (prefabGunAddOnCard.Instance != null)
            prefabGunAddOnCard.Instance.EnableGauge(enable);
    }

    IEnumerator ShowResult()
    {
        // In GachaStart, any tap during setup falls to OnNext's default branch.
        _gachaState = GachaState.GachaStart;

        rootBoxReward.SetActive(false);
        rootNoBoxReward.SetActive(false);
        rootBox.SetActive(false);
       
        // Background music stays lowered for the whole run and is restored just before Close.
        Singleton<SoundManager>.Instance.BGM.VolumeDown(true);
        yield return null;

        // Entries play one after another, because each yield return waits for that entry's
        // coroutine to finish. NO_BOX entries hide the box root.
        for (int gachaIndex = 0; gachaIndex < _popupData.Length; gachaIndex++)
        {
            if (_popupData[gachaIndex].gachaBoxType == DefsBox.BoxType.NO_BOX)
            {
                rootBox.SetActive(false);
                yield return StartCoroutine(_ShowNoBoxGacha(_popupData[gachaIndex]));
            }
            else
            {
                rootBox.SetActive(true);
                yield return StartCoroutine(_ShowBoxGacha(_popupData[gachaIndex]));
            }
        }

        yield return null;

        _gachaState = GachaState.GachaEnd;

        Singleton<SoundManager>.Instance.BGM.VolumeDown(false);

        // The popup closes itself once every entry has played.
        Close();
    }

    /// <summary>
    /// Shows each reward of a no-box entry in Order, with no box animations: it sets up the card
    /// and info, waits out the info stage, plays the count if the type has one, then waits for a
    /// tap.
    /// </summary>
    IEnumerator _ShowNoBoxGacha(GachaPopupData gachaData)
    {
        rootBoxReward.SetActive(false);
        rootNoBoxReward.SetActive(true);

        noBoxRewardUIRoot.SetActive(false);
        gachaCount.gameObject.SetActive(false);

        // OrderBy is a stable sort, so rewards with equal Order keep their list order.
        List<MasterData.BaseReward> rewardInfo =
        gachaData.gachaRewards.OrderBy((x) => x.Order)
                              .ToList();

        yield return null;

        for (int i = 0; i < rewardInfo.Count; i++)
        {
            gachaCount.gameObject.SetActive(false);

            MasterData.MasterRewardTable masterReward =
            RewardUIManager.GetMasterRewardInfo(rewardInfo[i].type1, rewardInfo[i].type2);
            // A missing master entry is only logged, and the null is still passed to
            // noBoxRewardInfo.UpdateReward.
            if (masterReward == null)
                MafiaDebug.Debug.LogErrorFormat("Invalid Reward - type1 :{0} type2 : {1}", rewardInfo[i].type1, rewardInfo[i].type2);

            prefabNoBoxRewardCard.Instance.SetReward(rewardInfo[i]);

            noBoxRewardInfo.UpdateReward(masterReward, rewardInfo[i]);

            _gachaState = GachaState.ShowGachaInfo;

            yield return null;

            noBoxRewardUIRoot.SetActive(true);

            _pressSkip = false;

            // gacha count 있을 경우 스킵 방지를 위해 OnNext 대신 사용
            gachaCount.Skip = false;

            // Ends on a tap during ShowGachaInfo, or once timeForGauge has passed since
            // _timeLastGunPop.
            while (_pressSkip == false)
            {
                if (_timeLastGunPop + timeForGauge <= Time.time)
                    _pressSkip = true;

                yield return null;
            }

            // Only types accepted by CheckShowRewardCount play the count animation, which OnNext
            // can hurry through gachaCount.Skip.
            if (DefsReward.CheckShowRewardCount(rewardInfo[i].RewardType))
            {
                gachaCount.gameObject.SetActive(true);
                yield return StartCoroutine(gachaCount.UpdateRewardCount(rewardInfo[i]));
            }

            _gachaState = GachaState.WaitForNextGacha;

            _pressNext = false;

            _pressNext = false;

            // Waits for a tap. In WaitForNextGacha, OnNext always takes its default branch.
            while (_pressNext == false)
                yield return null;

            noBoxRewardUIRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow as the no-box path, but with a box. The box appears once, opens for the first
    /// reward or reopens for each later one, and disappears after the last.
    /// </summary>
    IEnumerator _ShowBoxGacha(GachaPopupData gachaData)
    {
        rootBoxReward.SetActive(true);
        rootNoBoxReward.SetActive(false);

        gachaCount.gameObject.SetActive(false);
        boxRewardUIRoot.SetActive(false);
        openEffect.DisableAll();
        gunEffect.DisableAll();

        // challengeWinCount defaults to -1, which hides the label. Values of 0 and up are shown
        // with group separators, so 1234 reads "1,234" in an English culture.
        if (0 <= gachaData.challengeWinCount)
        {
            labelWinCount.gameObject.SetActive(true);
            labelWinCount.text = gachaData.challengeWinCount.ToString("N0");
        }
        else
            labelWinCount.gameObject.SetActive(false);

        List<MasterData.BaseReward> rewardInfo =
             gachaData.gachaRewards.OrderBy((x) => x.Order)
                                   .ToList();

        // The remaining count leaves out the reward about to be shown.
        labelRemainCount.text = (rewardInfo.Count - 1).ToString();

        prefabBoxMaker.Instance.CreateGachaBox(gachaData.gachaBoxType, gachaData.gachaBoxIndex);

        prefabBoxMaker.Instance.LoadedBox.PlayAppear();

        yield return null;

        for (int i = 0; i < rewardInfo.Count; i++)
        {
            // 보상 갯수 UI
            objectNewReward.SetActive(false);
            // With 3 rewards the label reads 2, then 1, and it is hidden for the last reward,
            // where the count is 0.
            labelRemainCount.text = (rewardInfo.Count - (i + 1)).ToString();
            labelRemainCount.gameObject.SetActive((rewardInfo.Count - (i + 1)) > 0);

            MasterData.MasterRewardTable masterReward =
            RewardUIManager.GetMasterRewardInfo(rewardInfo[i].type1, rewardInfo[i].type2);
            // A missing master entry only warns; the reward info and grade effects below
            // are then left unset.
            if (masterReward == null)
            {
                SimpleInfoPopup.ShowSimpleInfo(string.Format("Invalid Reward - type1 :{0} type2 : {1}", rewardInfo[i].type1, rewardInfo[i].type2), SimpleInfoPopupData.SimpleInfoType.Warning);
            }

            // The card is set up before the box opens, so it is ready when boxRewardUIRoot is
            // shown.
            _UpdateRewardCard(rewardInfo[i]);

            if (masterReward != null)
                boxRewardInfo.UpdateReward(masterReward, rewardInfo[i]);

            yield return null;

            // From here a tap skips the open animation instead of advancing.
            _gachaState = GachaState.StartBoxOpen;

            // The first reward uses the full open animation and waits timeForOpen. Later rewards
            // use the reopen animation and wait timeForReopen.
            if (i == 0)
            {
                // 첫번째 보상 상자 오픈
                prefabBoxMaker.Instance.LoadedBox.PlayBoxOpen();

                float boxOpenTime = Time.time;
                _pressSkip = false;
                // Lets a tap during this wait move the state to BoxOpenSkipped.
                _firstOpen = true;
                while (_pressSkip == false)
                {
                    if (boxOpenTime + prefabBoxMaker.Instance.LoadedBox.timeForOpen <= Time.time)
                        _pressSkip = true;

                    yield return null;
                }

                yield return null;
            }
            else
            {
                // Cleared so that a skip during a reopen stays in StartBoxOpen and gets no extra
                // delay.
                _firstOpen = false;
                prefabBoxMaker.Instance.LoadedBox.PlayReopen();

                _pressSkip = false;
                float boxOpenTime = Time.time;
                while (_pressSkip == false)
                {
                    if (boxOpenTime + prefabBoxMaker.Instance.LoadedBox.timeForReopen <= Time.time)
                        _pressSkip = true;

                    yield return null;
                }
            }

            //첫번재 박스는 스킵시 딜레이
            if (_gachaState == GachaState.BoxOpenSkipped)
                yield return new WaitForSeconds(prefabBoxMaker.Instance.LoadedBox.timeForOpenSkipRewardDelay);
            else
                yield return null;

            openEffect.gameObject.SetActive(true);

            // Grade effects are set only when the master entry exists.
            if (masterReward != null)
                openEffect.SetGrade(masterReward.RewardGrade);

            gachaCount.gameObject.SetActive(false);

            boxRewardUIRoot.SetActive(true);

            // The gun effect is graded only for gun rewards. DisableAll ran once when the box
            // started, not before each reward.
            if (rewardInfo[i].RewardType == DefsReward.RewardType.GUN && masterReward != null)
                gunEffect.SetGrade(masterReward.RewardGrade);

            yield return null;

            _gachaState = GachaState.ShowGachaInfo;
            // TrigReward plays the info animation; a tap in this state fires TrigSkip.
            gachaInfoAnimator.SetTrigger(_trigReward);

            // Starts the timeForGauge clock for the wait below.
            _timeLastGunPop = Time.time;

            objectNewReward.SetActive(rewardInfo[i].IsFirstEarn);

            yield return null;

            _pressSkip = false;
            // gacha count 있을 경우 스킵 방지를 위해 OnNext 대신 사용
            gachaCount.Skip = false;

            while (_pressSkip == false)
            {
                if (_timeLastGunPop + timeForGauge <= Time.time)
                    _pressSkip = true;

                yield return null;
            }

            if (DefsReward.CheckShowRewardCount(rewardInfo[i].RewardType))
            {
                gachaCount.gameObject.SetActive(true);

                yield return StartCoroutine(gachaCount.UpdateRewardCount(rewardInfo[i]));
            }

            _gachaState = GachaState.WaitForNextGacha;

            // Cleared right before the wait so that only a tap in WaitForNextGacha advances.
            _pressNext = false;

            while (_pressNext == false)
                yield return null;

            // Both are hidden before the next reopen, so the new card is not seen during it.
            boxRewardUIRoot.SetActive(false);
            openEffect.gameObject.SetActive(false);
        }

        gachaCount.gameObject.SetActive(false);

        // After the last reward the box plays its exit, and the coroutine waits timeForDisapear
        // before ShowResult moves on.
        prefabBoxMaker.Instance.LoadedBox.PlayDisappear();

        yield return new WaitForSeconds(timeForDisapear);
    }

    public void OnNext()
    {
        // What a tap does depends on the stage: it skips the open, skips the info and count, or
        // advances to the next reward.
        switch (_gachaState)
        {
            case GachaState.StartBoxOpen:
                prefabBoxMaker.Instance.LoadedBox.PlayAppearSkip();
                _pressSkip = true;
                // Only a skip of the first open moves to BoxOpenSkipped, and the box loop then
                // waits timeForOpenSkipRewardDelay.
                if (_firstOpen == true)
                    _gachaState = GachaState.BoxOpenSkipped;

                break;
            case GachaState.ShowGachaInfo:
                gachaInfoAnimator.SetTrigger(_trigSkip);
                gachaCount.Skip = true;
                _pressSkip = true;
                break;
            // Every other state, GachaStart and GachaEnd included, only sets _pressNext, and the
            // waits clear that flag before polling.
            default:
                _pressNext = true;
                break;
        }
    }

    public override void OnEventCustomBackBtn()
    {
        // Back also counts as a tap, so it moves the reveal forward.
        base.OnEventCustomBackBtn();

        OnNext();
    }
}

/// <summary>
/// Serializable, so Unity can store it in serialized fields.
/// </summary>
[System.Serializable]
public class GachaBoxData
{
    public DefsBox.BoxType gachaBoxType;
    public uint gachaBoxID;
}

public class GachaPopupData
{
    public List<MasterData.BaseReward> gachaRewards;
    public DefsBox.BoxType gachaBoxType;
    public uint gachaBoxIndex;
    public int challengeWinCount;

    /// <summary>
    /// The rewards are copied into a new list, so the filtering in OnOpenEnter leaves the caller's
    /// array untouched. A winCount of -1 hides the win count label.
    /// </summary>
    public GachaPopupData(MasterData.BaseReward[] rewards, DefsBox.BoxType boxType, uint boxIndex = 0, int winCount = -1)
    {
        gachaRewards = new List<MasterData.BaseReward>(rewards);
        gachaBoxType = boxType;
        gachaBoxIndex = boxIndex;
        challengeWinCount = winCount;
    }
}
