/*
 * Drives the challenge-mode ready screen: it shows the equipped guns, win and lose marks, reward
 * boxes and the countdown to the challenge end, then runs the opponent search and its cancel flow.
 * Display state comes from CurrentInfo and from CEO's win and lose flags. Progress goes back to
 * the controller as SendEvent strings such as "UpdateDone", "StartChallenge" and
 * "CancelChallenge". RadioStation events feed battle steps, match cancels, enemy data and
 * estimated wait times into the search UI while the element is enabled. A search starts in
 * StartChallenge, is tracked by OnUpdateBattleStep and the elapsed-time coroutine, and ends either
 * in PlayVersusEffect or in a cancel path that resets the screen through _CancelMatchForUI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MafiaPacket;
using MasterData;
using BeaconTool;

public class ReadyForChallengeUIElement : ChallengeModeUIElement
{

    /////////////////////////////////////////////
#region UI Components

    public ChallengeGauge progressGauge;
    public UIButton battleButton;
    public GrayScaleButton changeGunButton;
    public UILabel diceCountLabel;
    public GameObject redDotObject;

    public UILabel winCountLabel;
    public GameObject touchLock;

    public ChallengeGunPivot slot1;
    public ChallengeGunPivot slot2;
    public ChallengeGunPivot slotDriver;
    public UserDefenceInfo defenceInfo;

    public GameObject versusEffect;

    public UIButton matchCancelButton;
    public UILabel matchCancelButtonLabel;
    /// <summary>
    /// Delay in seconds before _CancelMatchForUI runs; both _CancelSearch and _CancelMatch schedule
    /// it with Invoke.
    /// </summary>
    public float matchCancelDelayTime = 1.5f;

    public UILabel leftTime;

    public GameObject rewardBackground;

    public BoxRewardUI currentReward;
	public BoxRewardUI nextReward;
    public PrefabGachaBoxMaker gachaBox;

    /// <summary>
    /// _InitLose indexes elements 0, 1 and 2 directly, so this array needs at least three entries.
    /// </summary>
    public GameObject[] loseObjects;

    public ReadyForBattleInfo myInfo;
    public ReadyForBattleInfo opponentInfo;

#endregion
/////////////////////////////////////////////

    string _challengeUpdateDoneEvent = "UpdateDone";
    string _challengeStartEvent = "StartChallenge";

    /// <summary>
    /// Challenge end time copied from the info in UpdateUI; UpdateTimer counts down to it.
    /// </summary>
    private DateTime _endTime = default(DateTime);
    /// <summary>
    /// Set when the step reaches MatchServer_MatchRequest. It decides whether a cancel asks the
    /// match server or disconnects locally, and whether OnComplete shuts CEO down.
    /// </summary>
    private bool _matchRequested;
    /// <summary>
    /// Set by _CancelSearch and consumed by _CancelMatch, so a match-cancel notification resets the
    /// UI only after this element asked to cancel.
    /// </summary>
    private bool _canceling;
    /// <summary>
    /// Once true it ends the elapsed-time loop and makes _CancelMatch ignore cancels; StartChallenge
    /// clears it for each new search.
    /// </summary>
    private bool _connectingBattleServer;

    /// <summary>
    /// Kept so _CancelMatchForUI can stop the versus coroutine before it turns the effect on.
    /// </summary>
    private Coroutine _CoroutinePlayVersusEffect;
    /// <summary>
    /// Win count before the latest win: info.win - 1 right after a win, otherwise 0. CheckBoxReward
    /// compares the reward box at this count with the one at info.win.
    /// </summary>
    private uint _preWinCount;

    /// <summary>
    /// Estimated-wait line from _OnUpdateMatchEstiamtedTime, appended under the searching text;
    /// StartChallenge clears it for each search.
    /// </summary>
    private string _estimatedMatchTime = string.Empty;

    ///////////////// enable/disable

    #region enable/disable
	void OnEnable()
    {
        // Each subscription is removed again in OnDisable, so these handlers run only while the
        // element is enabled.
        RadioStation.OnBattleStepChange += OnUpdateBattleStep;
        RadioStation.OnMatchCanceled += _CancelMatch;
        RadioStation.OnBattleCanceled += _CancelBattle;
        RadioStation.OnEnemyDataLoaded += PlayVersusEffect;
        RadioStation.OnUpdateEstimatedMatchTime += _OnUpdateMatchEstiamtedTime;
        RadioStation.OnChallengeGunChange += UpdateUI;
    }

    void OnDisable()
    {
        RadioStation.OnBattleStepChange -= OnUpdateBattleStep;
        RadioStation.OnMatchCanceled -= _CancelMatch;
        RadioStation.OnBattleCanceled -= _CancelBattle;
        RadioStation.OnEnemyDataLoaded -= PlayVersusEffect;
        RadioStation.OnUpdateEstimatedMatchTime -= _OnUpdateMatchEstiamtedTime;
        RadioStation.OnChallengeGunChange -= UpdateUI;
        // Stops the repeating countdown and every running reward, versus or elapsed-time
        // coroutine, so none keeps running on the disabled object.
        CancelInvoke("UpdateTimer");
        StopAllCoroutines();
    }
	
    public void Awake()
    {
        // Stays hidden until the coroutine started by PlayVersusEffect turns it on.
        versusEffect.SetActive(false);
    }
    #endregion

    ///////////////// main

    #region main

    public override void Init(uint index)
    {
        _challengeIndex = index;
        touchLock.SetActive(false);
        // The battle button starts disabled; the error handlers in StartChallenge and
        // _CancelMatchForUI are what enable it.
        battleButton.isEnabled = false;
        opponentInfo.gameObject.SetActive(false);
    }

    public override void OnEnter()
    {
        PopupManager.UpdateData<MoneyBarPopup>( new MoneyBarPopupData( MoneyBarType.JobListScene, null ) );

        defenceInfo.Init(_challengeIndex);

        progressGauge.Init(_challengeIndex);
        UpdateUI();

        opponentInfo.gameObject.SetActive(false);
        myInfo.TitleActive(false);
        opponentInfo.TitleActive(false);

        // Touches stay blocked while an uncollected bonus reward exists;
        // CheckAdditionalRewardEvent lifts the lock once that reward popup closes.
        if(CheckAdditionalReward())
        {
            touchLock.SetActive(true);
        }
        else
        {
            touchLock.SetActive(false);
        }
    }

    public override void UpdateUI()
    {
        // Reset so that only the just-won branch below leaves a nonzero previous count.
        _preWinCount = 0;
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            this._endTime = info.end_datetime;
            // Cancelling first keeps repeated calls, including those from OnChallengeGunChange,
            // from stacking timers; the timer then ticks immediately and every second after.
            CancelInvoke("UpdateTimer");
            InvokeRepeating("UpdateTimer", 0, 1);

            slot1.UpdateChallengeGun(this._challengeIndex, info.gun_id1);
            slot1.SetSlot(GunSlot.Slot1);
            // Slot 2 and the driver slot are optional: a zero gun id or an unassigned pivot skips
            // them.
            if (0 < info.gun_id2 && null != slot2)
            {
                slot2.UpdateChallengeGun(this._challengeIndex, info.gun_id2);
                slot2.SetSlot(GunSlot.Slot2);
            }
            if(0 < info.driver_gun_id && null != slotDriver)
            {
                slotDriver.UpdateChallengeGun(this._challengeIndex, info.driver_gun_id);
                slotDriver.SetSlot(GunSlot.SlotDriver);
            }
            

            // After a win, the box and gauge first show the state before that win, while the win
            // label and next reward use the new count. For example, with info.win = 4 they show 3,
            // and CheckBoxReward later animates the change. After a loss, one fewer lose mark is
            // shown. The flags themselves are cleared only in CheckGameResult.
            if (CEO.Instance.IsChallengeWin)
            {
                _preWinCount = info.win - 1;
                _InitLose(info.lose);
                _InitRewardBox(_preWinCount);
                _InitRewardInfo(info.win);
                progressGauge.UpdateUI(_preWinCount);
            }
            else if (CEO.Instance.IsChallengeLose)
            {
                _InitLose(info.lose - 1);
                _InitRewardInfo(info.win);
                _InitRewardBox(info.win);
                progressGauge.UpdateUI(info.win);
            }
            else
            {
                _InitRewardInfo(info.win);
                _InitRewardBox(info.win);
                _InitLose(info.lose);
                progressGauge.UpdateUI(info.win);
            }

            changeGunButton.isEnabled = true;
            diceCountLabel.text = info.dice.ToString("N0");
            // The red dot shows only when at least one dice is held.
            redDotObject.SetActive((0 < info.dice));
        }
    }

    /// <summary>
    /// Returns 2 after a win, 0 after a loss and 1 otherwise. It clears the flag it read, so a
    /// second call in a row returns 1.
    /// </summary>
    public int CheckGameResult()
    {
        if (CEO.Instance.IsChallengeWin)
        {
            CEO.Instance.IsChallengeWin = false;
            return 2;
        }
        else if (CEO.Instance.IsChallengeLose)
        {
            CEO.Instance.IsChallengeLose = false;
            return 0;
        }
        else
        {
            return 1;
        }
    }

    public void UpdateWinGauge()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            progressGauge.UpdateUI(info.win);
        }
    }

    public void UpdateLoseGauge()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            _InitLose(info.lose);
        }
    }

    /// <summary>
    /// Looks up the reward tiers at _preWinCount and at info.win. Only when their box index differs
    /// and a box model is loaded does it play the swap animation; otherwise it reports done at
    /// once.
    /// </summary>
    public void CheckBoxReward()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            MasterChallengeReward prevReward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, _preWinCount);
            MasterChallengeReward reward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, info.win);

            if (prevReward.BoxIndex != reward.BoxIndex && null != gachaBox.Instance.LoadedBox)
            {
                StartCoroutine(this._UpdateRewardBox(_preWinCount, info.win));
            }
            else if (null != controller)
            {
                controller.SendEvent(_challengeUpdateDoneEvent);
            }
        }
    }

    IEnumerator _UpdateRewardBox(uint from, uint to)
    {
        // The disappear animation gets 0.5 s before the new box is built. Rebuilding can replace
        // LoadedBox, which is why it is checked again before the appear animation.
        gachaBox.Instance.LoadedBox.PlayAnimation("TrigChallengeDisappear");
        yield return new WaitForSeconds(0.5f);
        _InitRewardBox(to);
        if (null != gachaBox.Instance.LoadedBox)
        {
            gachaBox.Instance.LoadedBox.PlayAnimation("TrigChallengeAppear");
        }
        // Waits 0.2 s into the appear animation before reporting done.
        yield return new WaitForSeconds(0.2f);

        if (null != controller)
        {
            controller.SendEvent("UpdateDone");
        }
    }

    /// <summary>
    /// Both paths end by sending the done event. With a pending bonus, the event waits for the
    /// popup's callback, which also lifts the touch lock set in OnEnter.
    /// </summary>
    public void CheckAdditionalRewardEvent()
    {
        if (CheckAdditionalReward())
        {
            WASObject_ChellengeInfo info = CurrentInfo;
            if (info != null)
            {
                progressGauge.ForceOpenAdditionalRewardPopup(info.win, delegate
                {
                    touchLock.SetActive(false);

                    if (null != controller)
                    {
                        controller.SendEvent(_challengeUpdateDoneEvent);
                    }
                } );
            }
        }
        else if (null != controller)
        {
            controller.SendEvent(_challengeUpdateDoneEvent);
        }
    }

    /// <summary>
    /// True only when the tier for the current win count has a positive BonusRewardCount and
    /// ChallengeRewardUI reports it as not yet collected. It is false when there is no info or no
    /// tier.
    /// </summary>
    public bool CheckAdditionalReward()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            MasterChallengeReward reward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, info.win);
            if (null != reward && (0 < reward.BonusRewardCount))
            {
                if (!ChallengeRewardUI.IsCollectedReward(info, info.win))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hands off to controller.CompleteChallenge only when the challenge status is Reward.
    /// </summary>
    public void CheckChallengeComplete()
    {
        WASObject_ChellengeInfo info = CurrentInfo;

        if (null != info)
        {
            if (ChallengeStatus.Reward == info.Status)
            {
                if (null != controller)
                {
                    controller.CompleteChallenge();
                }
            }
        }
    }

    /// <summary>
    /// Sets the win label and the current reward from the tier at winCount, and the next reward
    /// from winCount + 1. For example, with MaxWinCount 7, winCount 6 shows tier 7 as next, while
    /// winCount 7 hides the next reward.
    /// </summary>
    void _InitRewardInfo(uint winCount)
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (null == info)
        {
            return;
        }

        winCountLabel.text = winCount.ToString("N0");

        MasterChallengeReward masterReward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, winCount);
        if (null != masterReward)
        {
            MasterChallengeRewardBox box = MasterTable.Instance.GetMasterChallengeRewardBox(masterReward.RewardBoxID);
            if (null != box)
            {
                currentReward.Init(box);
            }
        }

        if (winCount < info.MaxWinCount)
        {
            masterReward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, winCount + 1);
            if (null != masterReward)
            {
                MasterChallengeRewardBox box = MasterTable.Instance.GetMasterChallengeRewardBox(masterReward.RewardBoxID);
                if (null != box)
                {
                    nextReward.Init(box);
                }
            }
        }
        else
        {
            nextReward.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the challenge box model for the BoxIndex of the tier at winCount.
    /// </summary>
    void _InitRewardBox(uint winCount)
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            MasterChallengeReward reward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, winCount);
            if (null != reward)
            {
                gachaBox.Instance.CreateGachaBox(DefsBox.BoxType.ChallengeBox, reward.BoxIndex);
            }
        }
    }

    /// <summary>
    /// Lights one mark per loss from the left; for example, 2 lights the first two. Counts above 3
    /// fall to the default case and hide all marks, the same as 0.
    /// </summary>
    void _InitLose(uint loseCount)
    {
        switch (loseCount)
        {
        case 0:
            loseObjects[0].SetActive(false);
            loseObjects[1].SetActive(false);
            loseObjects[2].SetActive(false);
            break;
        case 1:
            loseObjects[0].SetActive(true);
            loseObjects[1].SetActive(false);
            loseObjects[2].SetActive(false);
            break;
        case 2:
            loseObjects[0].SetActive(true);
            loseObjects[1].SetActive(true);
            loseObjects[2].SetActive(false);
            break;
        case 3:
            loseObjects[0].SetActive(true);
            loseObjects[1].SetActive(true);
            loseObjects[2].SetActive(true);
            break;
        default:
            loseObjects[0].SetActive(false);
            loseObjects[1].SetActive(false);
            loseObjects[2].SetActive(false);
            break;
        }
    }

    public void PlayBoxAnimation(string trigger)
    {
        if (null != gachaBox.Instance.LoadedBox)
        {
            gachaBox.Instance.LoadedBox.PlayAnimation(trigger);
        }
    }

    /// <summary>
    /// BattleServer_Connecting ends the elapsed-time loop. MatchServer_MatchRequest restarts it and
    /// marks a server-side request, so a cancel goes to the match server. An AI match request
    /// clears that mark, so a cancel takes the local path. Other steps are ignored.
    /// </summary>
    public void OnUpdateBattleStep(BattleStep value)
    {
        switch(value)
        {
        case BattleStep.BattleServer_Connecting:
            _connectingBattleServer = true;
            break;
        case BattleStep.MatchServer_MatchRequest:
            _matchRequested = true;
            // Stopping by name only affects coroutines started by name, which is why the next line
            // starts it with the string overload.
            StopCoroutine("_UpdateMatchingElapsedTime");
            StartCoroutine("_UpdateMatchingElapsedTime");
            break;
        case BattleStep.MatchServer_AI_MatchRequest:
            _matchRequested = false;
            break;
        }
    }

    /// <summary>
    /// Runs only while CEO is in the lobby state. Locks the back button until the server replies;
    /// success opens the PVP challenge battle and match request, and either error re-enables the
    /// battle button and money bar.
    /// </summary>
    public void StartChallenge()
    {
        //터치 봉쇄
        if (CEO.Instance.state == CEO.State.eLobby)
        {
            // Flags are reset for every new search so that values from the previous search cannot
            // steer this search's cancel path.
            battleButton.isEnabled = false;
            _matchRequested = false;
            _connectingBattleServer = false;

            CEO.Instance.lockAndroidBackButton = true;
            StopCoroutine("_UpdateMatchingElapsedTime");
            // This text stays until the first elapsed-time tick replaces it.
            controller.SetDescString("Label_Serching");

            _estimatedMatchTime = string.Empty;

            myInfo.UpdateInfo(LocalUserData.Instance, null, LocalUserData.Instance.family);

            matchCancelButtonLabel.text = Localization.Get("LABEL_CANCEL");

            WAS_START_CHALLENGE_BATTLE packet = new WAS_START_CHALLENGE_BATTLE();
            packet.reqData.challenge_idx = _challengeIndex;
            // On success it opens the battle, requests a match, unlocks back, informs the
            // controller and hides the money bar. It then registers a back handler, so the
            // hardware back button during the search cancels it.
            packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {
                WASObject_ChellengeInfo _info = CurrentInfo;
                if (null != _info)
                {
                    GameManager.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVP_Challenge, _info);
                    GameManager.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();

                    CEO.Instance.lockAndroidBackButton = false;

                    controller.SearchingOpponent();
                    controller.SendEvent(_challengeStartEvent);

                    PopupManager.Hide("MoneyBarPopup");

                    // CancelSearch pops this entry when the cancel button is used; the back path
                    // goes straight to _CancelSearch instead.
                    RadioStation.OnPopupBack.Add(new BackButtonData("ChallengeModePopup", _OnSearchBack));
                }
            };
            packet.resNetErrorFn += (WASPacketBase _packet) =>
            {
                battleButton.isEnabled = true;

                PopupManager.UnHide("MoneyBarPopup");
                CEO.Instance.lockAndroidBackButton = false;
            };
            packet.resWasDataErrorFn += (WASObject_Error _error) =>
            {
                battleButton.isEnabled = true;

                PopupManager.UnHide("MoneyBarPopup");
                CEO.Instance.lockAndroidBackButton = false;
            };
            packet.Send();
        }
    }

    void _OnSearchBack()
    {
        _CancelSearch();
    }

    /// <summary>
    /// Removes the back-button entry pushed by StartChallenge's success handler before cancelling,
    /// so a later back press does not cancel again.
    /// </summary>
    public void CancelSearch()
    {
        RadioStation.OnPopupBack.Pop();

        _CancelSearch();
    }

    /// <summary>
    /// If a server-side match request is pending, it asks the server to cancel and keeps _canceling
    /// set, so the reply reaching _CancelMatch resets the UI. Otherwise it disconnects, clears the
    /// battle data and resets the UI after matchCancelDelayTime. In both cases, back stays locked
    /// until _CancelMatchForUI.
    /// </summary>
    public void _CancelSearch()
    {
        _canceling = true;
        matchCancelButton.isEnabled = false;

        matchCancelButtonLabel.text = Localization.Get("LABEL_CANCELING");

        CEO.Instance.lockAndroidBackButton = true;

        if (_matchRequested)
        {
            GameManager.Instance.battleSceneManagerHolder.GetManager.GetNetController().Req_Cancel_MS_Match();
        }
        else
        {
            _canceling = false;
            CEO.Instance.DisconnectMatchingServer();
            Invoke("_CancelMatchForUI", matchCancelDelayTime);
            GameManager.Instance.battleSceneManagerHolder.ClearBattleData();
        }

        StopCoroutine("_UpdateMatchingElapsedTime");
    }

    /// <summary>
    /// Acts only on a cancel this element requested, and only before the battle-server connection
    /// began. Clearing _canceling makes a repeated notification do nothing.
    /// </summary>
    void _CancelMatch()
    {
        if(!_connectingBattleServer && _canceling)
        {
            _canceling = false;
            Invoke("_CancelMatchForUI", matchCancelDelayTime);
        }
    }

    /// <summary>
    /// A battle cancel resets the UI at once, with no delay and no flag check.
    /// </summary>
    void _CancelBattle()
    {
        _CancelMatchForUI();
    }

    /// <summary>
    /// Returns the screen to its ready state: it unlocks back, shows and enables the cancel and
    /// battle buttons, stops a pending versus effect, shows the money bar and sends
    /// "CancelChallenge".
    /// </summary>
    void _CancelMatchForUI()
    {
        CEO.Instance.lockAndroidBackButton = false;
        matchCancelButton.gameObject.SetActive(true);
        matchCancelButton.isEnabled = true;
        battleButton.isEnabled = true;
        if (null != _CoroutinePlayVersusEffect)
        {
            StopCoroutine(_CoroutinePlayVersusEffect);
            _CoroutinePlayVersusEffect = null;
        }
        versusEffect.SetActive(false);

        PopupManager.UnHide("MoneyBarPopup");

        if (null != controller)
        {
            controller.SendEvent("CancelChallenge");
        }
    }

    /// <summary>
    /// Runs when enemy data loads. It hides the cancel button, fills the opponent panel, starts the
    /// delayed versus effect and clears the description text.
    /// </summary>
    public void PlayVersusEffect()
    {
        matchCancelButton.gameObject.SetActive(false);

        opponentInfo.gameObject.SetActive(true);
        opponentInfo.UpdateInfo(EnemyUserData.Instance, null, EnemyUserData.Instance.family);
        _CoroutinePlayVersusEffect = StartCoroutine(_PlayVersusEffect());

        myInfo.TitleActive(true);
        opponentInfo.TitleActive(true);

        if (null != controller)
        {
            controller.SetDescString(string.Empty);
        }
    }

    /// <summary>
    /// Waits 0.2 s and one more frame before showing the effect and vibrating.
    /// </summary>
    IEnumerator _PlayVersusEffect()
    {
        // Wait for preparing matching pannel
        yield return new WaitForSeconds(0.2f);
        yield return null;
        versusEffect.SetActive(true);

        NativeManager.Instance.Viberate(NativeManager.VIBRATE_TYPE.SYSTEM_PVP_BATTLE_START);
    }

    /// <summary>
    /// The custom-data handler stores the reward list and whether a nonzero level arrived into
    /// locals shared with the success handler. The success handler passes these to the gacha popup.
    /// </summary>
    public void OnOpenReward()
    {
        WASObject_ChellengeInfo curInfo = CurrentInfo;
        BaseReward[] rewards = null;

        bool _levelUp = false;
        
        // Notifications stay paused during the gacha; only the popup's close callback resumes
        // them, and it does so before pushing any level-up notification.
        NotificationManager.Instance.SetNotificationStop(true);

        WAS_GET_CHALLENGE_BOX_REWARD p = new WAS_GET_CHALLENGE_BOX_REWARD();
        p.reqData.challenge_idx = _challengeIndex;
        p.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            if (null != curInfo)
            {
                // The loading indicator covers the zone change and is hidden by the popup's open
                // callback.
                CEO.Instance.ShowLoadingIndicator(true);

                mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeModeList);

                MasterChallengeReward reward = MasterTable.Instance.GetMasterChallengeReward(curInfo.reward_id, curInfo.win);
                PopupManager.Open<GachaPopup>(
                    new GachaPopupData[] { new GachaPopupData(rewards, DefsBox.BoxType.ChallengeBox, reward.BoxIndex, (int) curInfo.win) },
                    delegate(PopupBase x)
                    {
                        CEO.Instance.ShowLoadingIndicator(false);
                    },
                    delegate(PopupBase x)
                    {
                        RadioStation.SetStopCurrencyUpdate(false);

                        NotificationManager.Instance.SetNotificationStop(false);

                        if (_levelUp)
                        {
                            NotificationManager.Instance.PushNotification(new NotificationLevelUpData(null), delegate()
                            {
                                RadioStation.TutorialTriggerRefresh();
                            } );
                        }
                    } );
            }
        };
        p.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
        {
            if (_str.Equals("challenge_box_rewards"))
            {
                rewards = LitJson.JsonMapper.ToObject<BaseReward[]>(_reader);
            }
            else if (_str.Equals("challenge_level_up"))
            {
                uint level = LitJson.JsonMapper.ToObject<uint>(_reader);
                if (0 != level)
                {
                    _levelUp = true;
                }
            }
            // Every key, recognised or not, reports Success.
            return WasDataResult.Success;
        };
        p.Send();
    }

    /// <summary>
    /// Calls controller.SearchingOpponent and then sends "ChangeGuns", the same pair
    /// StartChallenge's success path uses with its own event.
    /// </summary>
    public void OnChangeGun()
    {
        if (null != controller)
        {
            controller.SearchingOpponent();
            controller.SendEvent("ChangeGuns");
        }
    }

    /// <summary>
    /// Refreshes the display from the current info without the pre-win offset, re-inits the gauge
    /// and stops the countdown. CEO is shut down only when no server-side match request was
    /// recorded.
    /// </summary>
    public override void OnComplete()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            _InitRewardInfo(info.win);
            _InitRewardBox(info.win);
            _InitLose(info.lose);
            progressGauge.Init(_challengeIndex);
            progressGauge.UpdateUI(info.win);
        }

        CancelInvoke("UpdateTimer");

        if (!_matchRequested)
        {
            CEO.Instance.ShutDown();
        }
    }

    /// <summary>
    /// Updates only while time remains; once the end time passes, the label keeps its last value.
    /// </summary>
    void UpdateTimer()
    {
        TimeSpan _dist = _endTime - Util.GetServerTime();
        if(0 < _dist.TotalSeconds)
        {
            leftTime.text = DurationIndicator.SecondsToString( _dist, DurationIndicator.TimeType.Default );
        }
    }

    /// <summary>
    /// Waits above 300 s show an "over" label built from 300 / 60 = 5 plus the minute code. For
    /// example, 420 shows over 5 minutes, while 90 is shown as a formatted duration.
    /// </summary>
    private void _OnUpdateMatchEstiamtedTime(int estimatedSeconds)
    {
        const int MAXIMUM_WATING_SECONE = 300;

        if (MAXIMUM_WATING_SECONE < estimatedSeconds)
        {
            _estimatedMatchTime = string.Format("{0} ({1})"
                                                , Localization.Get("Label_estimatedtime")
                                                , Localization.Format("Label_over", string.Format("{0}{1}", (MAXIMUM_WATING_SECONE / 60).ToString(), Localization.Get("CODE_MIN"))));
        }
        else
        {
            TimeSpan esitmatedTime = TimeSpan.FromSeconds(estimatedSeconds);
            _estimatedMatchTime = string.Format("{0} ({1})", Localization.Get("Label_estimatedtime"), DurationIndicator.SecondsToString(esitmatedTime, DurationIndicator.TimeType.Default));
        }
    }

    /// <summary>
    /// Refreshes the searching text once per second until the battle-server connection starts. Past
    /// 5 minutes, it writes the over-limit text once and stops. The text changes only when the
    /// elapsed time is positive.
    /// </summary>
    private System.Collections.IEnumerator _UpdateMatchingElapsedTime()
    {
        DateTime startTime = Util.GetServerTime();
        DateTime currentTime = startTime;
        TimeSpan elapsedTime = TimeSpan.MinValue;

        string totalDesc = string.Empty;
        while (!_connectingBattleServer)
        {
            currentTime = Util.GetServerTime();
            elapsedTime = currentTime - startTime;

            // These 5 minutes match the 300 / 60 shown in the label.
            if(5 < elapsedTime.TotalMinutes)
            {
                totalDesc = string.Format("{0} ({1})"
                                            , Localization.Get("Label_Serching")
                                            , Localization.Format("Label_over", string.Format("{0}{1}", (300 / 60).ToString(), Localization.Get("CODE_MIN"))));
                if (!string.IsNullOrEmpty(_estimatedMatchTime))
                {
                    totalDesc += string.Format("\n{0}", _estimatedMatchTime);
                }
                controller.SetDescString(totalDesc);

                yield break;
            }

            if(0 < elapsedTime.TotalSeconds)
            {
                totalDesc = string.Format("{0} ({1})", Localization.Get("Label_Serching"), DurationIndicator.SecondsToString(elapsedTime, DurationIndicator.TimeType.Default));
                if(!string.IsNullOrEmpty(_estimatedMatchTime))
                {
                    totalDesc += string.Format("\n{0}", _estimatedMatchTime);
                }
                controller.SetDescString(totalDesc);
                // WaitForSecondsRealtime ignores Time.timeScale, so the count keeps real time.
                yield return new WaitForSecondsRealtime(1.0f);
            }
        }
    }
    #endregion
}
