/*
 * Drives the pre-battle matchmaking screen. On open it turns scene fog off, spawns a
 * ReadyForBattle object that renders into renderTarget, and shows either the idle league view or,
 * for the friendly modes, an immediate search. Button handlers start searches that request a user
 * match, an AI match after a random delay, or a debug test match. RadioStation events, subscribed
 * while the component is enabled, report server steps, enemy loading and cancels. Two flags set
 * from battle steps, _matchRequested and _connectingBattleServer, decide how a cancel is carried
 * out and when the elapsed-time counter stops. Closing restores fog, destroys the spawned object
 * and re-enables the agit camera.
 */
using System;
using System.Collections;
using BeaconTool;
using MafiaDebug;
using MAFIA;
using MasterData;
using Singleton;
using UnityEngine;

/// <summary>
/// Carries the kind of battle screen to open; OnOpenEnter falls back to PVP when the data is null
/// or of another type.
/// </summary>
public class ReadyForBattlePopupData
{
    public DefsEnum.BATTLE_POPUP_STATE battleType;
    public ReadyForBattlePopupData(DefsEnum.BATTLE_POPUP_STATE type)
    {
        this.battleType = type;
    }
}

public class ReadyForBattlePopup : PopupBase
{
    /// <summary>
    /// Debug buttons. OnOpenEnter shows them only when both the CEO debug flag and the test-mode
    /// flag are set; the robbery and multi-AI buttons also need testBattle.
    /// </summary>
    public UIButton robberyTestBtn;
    public UIButton multyAITestBtn;
    public UIButton AITestBtn;

    /// <summary>
    /// Instantiated on each open; its ReadyForBattle component draws into renderTarget and is
    /// destroyed by _ClearRenderObject.
    /// </summary>
    public GameObject battleReadyPrefab;

    /// <summary>
    /// The selected index is the integer value of ReadyForBattleViewState, set in _SetUIViewState.
    /// </summary>
    public ObjectSelector enemyViewSelector;
    public ReadyForBattleInfo myInfo;
    public ReadyForBattleInfo enemyInfo;
    public GameObject versusEffect;
    public GameObject objectLeague;

    /// <summary>
    /// The live instance of the prefab, or null when none exists; _ClearRenderObject and OnOpenEnd
    /// check for null.
    /// </summary>
    private ReadyForBattle battleReady = null;

    public UITexture renderTarget;

    /// <summary>
    /// Copied from the popup data on open; it picks league or friendly behaviour and the zone a
    /// cancel returns to.
    /// </summary>
    DefsEnum.BATTLE_POPUP_STATE state;

    #region Searching Battle State

    public UIButton matchCancelButton;
    public UILabel matchCancelButtonLabel;

    public GameObject battleStartButton;

    /// <summary>
    /// Seconds to wait before resetting the UI after a disconnect-style cancel or a match-canceled
    /// event.
    /// </summary>
    public float matchCancelDelayTime = 1.5f;
    #endregion Searching Battle State

    private ReadyForBattlePopupData _data = null;
    public CheckSeasonStart checkSeasonStart = null;

    /// <summary>
    /// Fog state saved on open and put back in OnCloseEnter.
    /// </summary>
    private bool _preFog = false;

    /// <summary>
    /// Set when the match server receives a match request and cleared by AI requests or a new
    /// search; _CancelSearch uses it to choose between a cancel request and a disconnect.
    /// </summary>
    private bool _matchRequested = false;
    /// <summary>
    /// Set once the battle-server connection step arrives; it ends the elapsed-time loop and makes
    /// _CancelMatch ignore cancels.
    /// </summary>
    private bool _connectingBattleServer = false;

    public BattleModeSwitcher modeSwitcher;

    public UILabel matchEstimatedTimeLabel;
    public UILabel elapsedTimeLabel;

    /// <summary>
    /// Set when _StartDelayBattle starts, so that _CancelSearch knows to stop the pending delayed
    /// start.
    /// </summary>
    private bool _isDelayBattle = false;

    public bool testBattle;

    /// <summary>
    /// Written from the "normalmode_open" field of the server response in NormalUserSearch.
    /// </summary>
    private bool _normalModeOpen = false;

    /// <summary>
    /// Every += here has a matching -= in OnDisable, so the static RadioStation events reach this
    /// popup only while it is enabled.
    /// </summary>
    private void OnEnable()
    {
        RadioStation.OnBattleStepChange += OnUpdateBattleStep;
        RadioStation.OnMatchCanceled += _CancelMatch;
        RadioStation.OnBattleCanceled += _CancelBattle;
        RadioStation.OnBattleCanceledForFriendly += _CancelMatchForUI;
        RadioStation.OnEnemyDataLoaded += OnEnemyLoaded;
        RadioStation.OnStartBattleLoading += OnStartLoading;
        RadioStation.OnTutorialJackDataLoaded += OnTutorialEnemyLoaded;
        RadioStation.OnUpdateEstimatedMatchTime += _OnUpdateMatchEstiamtedTime;
        RadioStation.OnSearchFriendlyBattle += _SetFriendlySearchingState;
    }
    
    private void OnDisable()
    {
        RadioStation.OnBattleStepChange -= OnUpdateBattleStep;
        RadioStation.OnMatchCanceled -= _CancelMatch;
        RadioStation.OnBattleCanceled -= _CancelBattle;
        RadioStation.OnBattleCanceledForFriendly -= _CancelMatchForUI;
        RadioStation.OnEnemyDataLoaded -= OnEnemyLoaded;
        RadioStation.OnStartBattleLoading -= OnStartLoading;
        RadioStation.OnTutorialJackDataLoaded -= OnTutorialEnemyLoaded;
        RadioStation.OnUpdateEstimatedMatchTime -= _OnUpdateMatchEstiamtedTime;
        RadioStation.OnSearchFriendlyBattle -= _SetFriendlySearchingState;
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        // Fog stays off while the popup is open because it is a global render setting.
        _preFog = RenderSettings.fog;
        RenderSettings.fog = false;

        _data = data as ReadyForBattlePopupData;

        if (_data == null)
        {
            _data = new ReadyForBattlePopupData(DefsEnum.BATTLE_POPUP_STATE.PVP);
        }

        state = _data.battleType;

        versusEffect.SetActive(false);

        myInfo.TitleActive(false);
        enemyInfo.TitleActive(false);

        // Registers OnBackButton, which leaves for the lobby, under this popup's id.
        // _StartBattleUI adds a further entry, and CancelPvPUserSearch and _CancelBattle each pop
        // one.
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

        // Removes any instance left over from an earlier open, so only one spawned object exists
        // at a time.
        _ClearRenderObject();

        GameObject go = Instantiate(battleReadyPrefab);

        battleReady = go.GetComponent<ReadyForBattle>();
        battleReady.SetTargetTexture(renderTarget);

        matchCancelButtonLabel.text = Localization.Get("LABEL_CANCEL");

        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackInfoCurrency));

        Singleton<MafiaCameraManager>.Instance.CameraEnable("AgitCamera", false);

        // League modes show the league object and start button, then check whether the season has
        // started. The two friendly modes hide both and go straight into searching.
        if (state != DefsEnum.BATTLE_POPUP_STATE.PVP_FamilyFriendly && state != DefsEnum.BATTLE_POPUP_STATE.PVP_Friendly)
        {
            objectLeague.SetActive(true);
            battleStartButton.SetActive(true);
            _SetUIViewState(ReadyForBattleViewState.Idle);
            checkSeasonStart.CheckLeagueStart();
        }
        else
        {
            objectLeague.SetActive(false);
            battleStartButton.SetActive(false);
            _SetFriendlySearchingState();
        }
        myInfo.UpdateInfo(Singleton<LocalUserData>.Instance, Singleton<LocalUserData>.Instance.league, Singleton<LocalUserData>.Instance.family);

        if (Singleton<CEO>.Instance.debugMode && Singleton<CEO>.Instance.debugOption_TestMode)
        {
            AITestBtn.gameObject.SetActive(true);
            robberyTestBtn.gameObject.SetActive(testBattle);
            multyAITestBtn.gameObject.SetActive(testBattle);
        }
        else
        {
            AITestBtn.gameObject.SetActive(false);
            robberyTestBtn.gameObject.SetActive(false);
            multyAITestBtn.gameObject.SetActive(false);
        }

        modeSwitcher.Init();

        // Base handling runs after all of the setup above.
        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        // The spawned object is initialized only once the open transition has ended, not when it
        // is instantiated.
        if (battleReady != null)
        {
            battleReady.Init();
        }

        // Restarts the coroutine, so repeated OnOpenEnd calls never leave two of them running.
        if (_closeLoadingPage != null)
        {
            StopCoroutine(_closeLoadingPage);
        }
        _closeLoadingPage = StartCoroutine(_DisableLoadingObject());
    }

    private Coroutine _closeLoadingPage = null;
    private IEnumerator _DisableLoadingObject()
    {
        // Waits one frame, then hides the loading object and closes the fade popup.
        yield return null;

        Singleton<mfSceneManager>.Instance.EnableLoadingObject(false);
        PopupManager.Close<FadeInOutPopup>();
    }

    public override void OnCloseEnter()
    {
        // Fog is restored as soon as closing begins, not when closing ends.
        RenderSettings.fog = _preFog;
    }

    public override void OnCloseEnd()
    {
        // Undoes the open: destroys the spawned object, re-enables the agit camera that
        // OnOpenEnter disabled, and releases the Android back lock that searches and cancels set.
        _ClearRenderObject();

        Singleton<MafiaCameraManager>.Instance.CameraEnable("AgitCamera", true);
        Singleton<CEO>.Instance.lockAndroidBackButton = false;
    }

    private void OnBackButton()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    /// <summary>
    /// Idle hides myInfo. Searching resets both server flags and re-enables the cancel button with
    /// its normal label, leaving myInfo as it was. Every other state, such as FoundEnemy, shows
    /// myInfo. The cancel button is visible only in Searching.
    /// </summary>
    private void _SetUIViewState(ReadyForBattleViewState viewState)
    {
        switch (viewState)
        {
            case ReadyForBattleViewState.Idle:
                myInfo.gameObject.SetActive(false);
                break;
            case ReadyForBattleViewState.Searching:
            {
                _matchRequested = false;
                _connectingBattleServer = false;

                matchCancelButton.isEnabled = true;
                matchCancelButtonLabel.text = Localization.Get("LABEL_CANCEL");
                break;
            }
            default:
                myInfo.gameObject.SetActive(true);
                break;
        }

        matchCancelButton.gameObject.SetActive(viewState == ReadyForBattleViewState.Searching);
        enemyViewSelector.Select((int)viewState);
    }


    /// <summary>
    /// Runs on open for the friendly modes and on the friendly-search event. It locks Android back,
    /// hides the money bar, and passes PVP_FamilyFriendly to the search for both friendly states.
    /// It then hides the cancel button that Searching had just shown.
    /// </summary>
    private void _SetFriendlySearchingState()
    {
        Singleton<CEO>.Instance.lockAndroidBackButton = true;
        PopupManager.Hide("MoneyBarPopup");

        battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP_FamilyFriendly);
        _SetUIViewState(ReadyForBattleViewState.Searching);

        matchCancelButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Back-button handler that _StartBattleUI registers for the time a search is running.
    /// </summary>
    private void OnSearchBack()
    {
        _CancelSearch();
    }

    /// <summary>
    /// Cancel-button path: removes the back-button entry added by _StartBattleUI, then cancels.
    /// </summary>
    public void CancelPvPUserSearch()
    {
        RadioStation.OnPopupBack.Pop();
        _CancelSearch();
    }

    /// <summary>
    /// Shared start of every search. It clears the estimate, shows the searching label, sets both
    /// info panels' normal-mode flag, registers OnSearchBack for the back button and hides the
    /// money bar.
    /// </summary>
    private void _StartBattleUI(bool isNormalMode = false)
    {
        // A string-based StopCoroutine stops only coroutines started by the same name, which
        // matches how OnUpdateBattleStep starts this one.
        StopCoroutine("_UpdateMatchingElapsedTime");
        matchEstimatedTimeLabel.text = string.Empty;
        elapsedTimeLabel.text = Localization.Get("Label_Serching");

        myInfo.SetNomalBattleMode(isNormalMode);
        enemyInfo.SetNomalBattleMode(isNormalMode);

        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnSearchBack));

        battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);
        PopupManager.Hide("MoneyBarPopup");
    }

    /// <summary>
    /// A match-server request sets _matchRequested and restarts the elapsed-time counter. An AI
    /// match request clears the flag, so a later cancel disconnects instead. The battle-server
    /// connection step sets the flag that ends the counter loop.
    /// </summary>
    public void OnUpdateBattleStep(BattleStep value)
    {
        switch (value)
        {
            case BattleStep.BattleServer_Connecting:
                _connectingBattleServer = true;
                break;
            case BattleStep.MatchServer_MatchRequest:
                _matchRequested = true;

                StopCoroutine("_UpdateMatchingElapsedTime");
                StartCoroutine("_UpdateMatchingElapsedTime");
                break;
            case BattleStep.MatchServer_AI_MatchRequest:
                _matchRequested = false;
                break;
        }
    }

    /// <summary>
    /// Puts the cancel button into a disabled "canceling" state and locks Android back until
    /// _CancelMatchForUI releases it. If a user match request is outstanding, it asks the server to
    /// cancel and waits for the resulting event. Otherwise it disconnects, resets the UI after
    /// matchCancelDelayTime and clears the prepared battle data.
    /// </summary>
    private void _CancelSearch()
    {
        matchCancelButton.isEnabled = false;
        matchCancelButtonLabel.text = Localization.Get("LABEL_CANCELING");
        Singleton<CEO>.Instance.lockAndroidBackButton = true;

        if (_isDelayBattle)
        {
            // StopAllCoroutines also ends any elapsed-time or versus-effect coroutine on this
            // component, not only the delayed battle start.
            base.StopAllCoroutines();
            _isDelayBattle = false;
        }

        if (_matchRequested == true)
        {
            // 매칭 취소 요청 제거.
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.GetNetController().Req_Cancel_MS_Match();
        }
        else
        {
            // 이미 매칭 서버 접속 하였으니 접속 해제.
            Singleton<CEO>.Instance.DisconnectMatchingServer();
            // 강제로 취소 실행
            Invoke("_CancelMatchForUI", matchCancelDelayTime);

            // 매치할 데이터를 초기화 함.
            Singleton<GameManager>.Instance.battleSceneManagerHolder.ClearBattleData();
        }
    }

    /// <summary>
    /// When the cancel is accepted, the UI reset waits matchCancelDelayTime seconds.
    /// </summary>
    private void _CancelMatch()
    {
        // 이미 전투 서버에 접속했었다면 바로 취소 하면 안됨.
        if (_connectingBattleServer == false)
        {
            Invoke("_CancelMatchForUI", matchCancelDelayTime);
        }
    }

    /// <summary>
    /// Battle-canceled event: pops a back-button entry and resets the UI at once, with no delay.
    /// </summary>
    private void _CancelBattle()
    {
        RadioStation.OnPopupBack.Pop();
        _CancelMatchForUI();
    }

    /// <summary>
    /// UI reset shared by every cancel path. It releases the back lock, stops the versus effect and
    /// ends the render object's search. Friendly modes then leave for the Family or Lobby zone,
    /// while league mode returns to Idle.
    /// </summary>
    private void _CancelMatchForUI()
    {
        Singleton<CEO>.Instance.lockAndroidBackButton = false;

        if (_playVersusEffect != null && _playVersusEffect.MoveNext())
        {
            base.StopCoroutine(_playVersusEffect);
        }

        _EndBattleUI();

        if (state == DefsEnum.BATTLE_POPUP_STATE.PVP_FamilyFriendly)
        {
            Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Family);
        }
        else if (state == DefsEnum.BATTLE_POPUP_STATE.PVP_Friendly)
        {

            Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
        }
        else
        {
            _SetUIViewState(ReadyForBattleViewState.Idle);
            versusEffect.SetActive(false);
            objectLeague.SetActive(true);
        }

    }



    /// <summary>
    /// Acts only in the lobby state: it shows the search UI in normal mode and starts a Normal_AI
    /// battle after a random delay.
    /// </summary>
    private void _StartSearchNormalBattle()
    {
        if (Singleton<CEO>.Instance.state == CEO.State.eLobby)
        {
            _StartBattleUI(true);
            _SetUIViewState(ReadyForBattleViewState.Searching);
            battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);

            StartCoroutine(_StartDelayBattle(MafiaPacket.BattleType.Normal_AI));
        }
    }

    /// <summary>
    /// The search UI starts even outside the lobby state. In the lobby, a running tutorial only
    /// receives the "ClickSearchPVP" event. Otherwise the matching-AI row for the user's fame and
    /// lose streak decides: no row, or a row whose CheckPvpWithUser returns true, requests a user
    /// match at once; any other row starts an AI battle after a delay.
    /// </summary>
    private void _StartSearchBattle()
    {
        _StartBattleUI();

        if (Singleton<CEO>.Instance.state == CEO.State.eLobby)
        {
            _SetUIViewState(ReadyForBattleViewState.Searching);

            battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);
         
            if (Singleton<TutorialManager>.Instance.isPlaying)
            {
                Singleton<TutorialManager>.Instance.SendEvent("ClickSearchPVP");
            }
            else
            {
                MasterMatchingAI ai = MasterTable.Instance.GetMasterMatchingAI(Singleton<LocalUserData>.Instance.league.user_fame, Singleton<LocalUserData>.Instance.user_lose_streak);

                if (ai == null || ai.CheckPvpWithUser())
                {
                    Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVP_User);
                    Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
                }
                else
                {
                    StartCoroutine(_StartDelayBattle(MafiaPacket.BattleType.PVP_AI));
                }
            }
        }
    }

    /// <summary>
    /// Delays an AI battle. seconds is 1 to 5, because the integer Random.Range excludes its upper
    /// bound, and the shown estimate adds 0 to 9. For example, 3 plus 7 displays 10 seconds while
    /// the real wait is 3.
    /// </summary>
    private IEnumerator _StartDelayBattle(MafiaPacket.BattleType battleType)
    {
        _isDelayBattle = true;
        int seconds = UnityEngine.Random.Range(1, 6);
        _OnUpdateMatchEstiamtedTime(seconds + UnityEngine.Random.Range(0, 10));
       
        yield return new WaitForSeconds(seconds);

        Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(battleType);
        Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
    }

    /// <summary>
    /// In PvP mode the button only switches to normal mode. Pressed again in normal mode, it asks
    /// the server whether normal mode is open.
    /// </summary>
    public void NormalUserSearch()
    {
        if (modeSwitcher.IsPvpMode)
        {
            modeSwitcher.Switch(BattleModeSwitcher.BattleModeState.NormalMode);
        }
        else
        {
            WAS_CHECK_NORMAL_BATTLE_OPEN _packet = new WAS_CHECK_NORMAL_BATTLE_OPEN();

            // Only the "normalmode_open" field is parsed, as a bool, and every field reports
            // success.
            _packet.resReadWasCustomDataFn += (reader, str) =>
            {
                if(str == "normalmode_open")
                {
                    _normalModeOpen = LitJson.JsonMapper.ToObject<bool>(reader);
                }

                return WasDataResult.Success;
            };

            // If the response lacked the field, _normalModeOpen keeps its earlier value.
            _packet.resWasDataSuccessFn += (packet) => 
            {
                if (_normalModeOpen)
                {
                    _StartSearchNormalBattle();
                }
                else
                {
                    PopupManager.InfoOK_Text(Localization.Get("Label_Normal_Mode_Blocked"));
                }
            };

            _packet.Send();
        }
    }

    /// <summary>
    /// Outside PvP mode the button only switches to PvP mode. In PvP mode it asks the native layer
    /// for an emulator check, and the search continues in _CheckEmulatorPvPUserSearch.
    /// </summary>
    public void PvPUserSearch()
    {
        if (modeSwitcher.IsPvpMode)
        {
            Singleton<NativeManager>.Instance.nativeController.RequestCheckEmulator(_CheckEmulatorPvPUserSearch);
        }
        else
        {
            modeSwitcher.Switch(BattleModeSwitcher.BattleModeState.PvpMode);
        }
    }

    /// <summary>
    /// The reply is parsed with Convert.ToBoolean, which accepts only "true" or "false" in any case
    /// and throws FormatException on other text. A detected emulator is reported to the server. The
    /// search goes on unless emulator_no_battle is set and an emulator was found, in which case an
    /// info popup appears instead. A null or empty reply is only logged.
    /// </summary>
    private void _CheckEmulatorPvPUserSearch(string emulatorDetected)
    {
        if (!string.IsNullOrEmpty(emulatorDetected))
        {
            if (Convert.ToBoolean(emulatorDetected) == true)
            {
                var packet = new WAS_USE_EMUL();
                packet.Send();
            }

            if (!Singleton<GlobalValue>.Instance.emulator_no_battle)
            {
                _PvPUserSearch();
            }
            else
            {
                if (Convert.ToBoolean(emulatorDetected) == true)
                {
                    PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Popup_Info_Emulator_Cannot_Pvp")));
                }
                else
                {
                    _PvPUserSearch();
                }
            }
        }
        else
        {
            MafiaDebug.Debug.Log("[Platform]", "@ _CheckEmulatorPvPUserSearch / emulatorDetected string is NullOrEmpty");
        }
    }

    /// <summary>
    /// With a full PvP box, the search starts only when the user confirms the yes/no popup.
    /// </summary>
    private void _PvPUserSearch()
    {
        if (Singleton<LocalUserData>.Instance.IsPvpBoxFull())
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO,
            Localization.Get("Label_Ready_For_Battle_Pvp_Box_Full"), _StartSearchBattle));
        }
        else
        {
            _StartSearchBattle();
        }
    }

    /// <summary>
    /// The three test searches follow _StartSearchBattle without the tutorial or matching-AI
    /// checks; each forces one battle type: PVP_CoOp, PVP_AI or PVP_AI_Test.
    /// </summary>
    public void TestPVEBattleSearch()
    {
        _StartBattleUI();
        if (Singleton<CEO>.Instance.state == CEO.State.eLobby)
        {
            _SetUIViewState(ReadyForBattleViewState.Searching);

            battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);

            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVP_CoOp);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        }
    }

    public void TestAIBattleSearch()
    {
        _StartBattleUI();
        if (Singleton<CEO>.Instance.state == CEO.State.eLobby)
        {
            _SetUIViewState(ReadyForBattleViewState.Searching);

            battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);

            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVP_AI);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        }
    }

    public void TestMultiAIBattleSearch()
    {
        _StartBattleUI();
        if (Singleton<CEO>.Instance.state == CEO.State.eLobby)
        {
            _SetUIViewState(ReadyForBattleViewState.Searching);

            battleReady.SearchForPVP(DefsEnum.BATTLE_POPUP_STATE.PVP);

            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVP_AI_Test);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        }
    }

    /// <summary>
    /// Same flow as OnEnemyLoaded, but it shows the tutorial enemy and tutorial info.
    /// </summary>
    public void OnTutorialEnemyLoaded()
    {
        if (!visiableEnemy)
            return;

        battleReady.TutorialEnemySpotted();

        _SetUIViewState(ReadyForBattleViewState.FoundEnemy);
        enemyInfo.UpdateTutorialInfo();

        _playVersusEffect = _PlayVersusEffect();
        StartCoroutine(_playVersusEffect);
    }

    /// <summary>
    /// Shows the enemy in the render view and switches to FoundEnemy, which shows myInfo and hides
    /// the cancel button. It fills enemy info from EnemyUserData and keeps the versus-effect
    /// iterator, so a cancel can stop it.
    /// </summary>
    public void OnEnemyLoaded()
    {
        if (!visiableEnemy)
            return;

        battleReady.EnemySpotted();
        _SetUIViewState(ReadyForBattleViewState.FoundEnemy);
        enemyInfo.UpdateInfo(Singleton<EnemyUserData>.Instance, Singleton<EnemyUserData>.Instance.league, Singleton<EnemyUserData>.Instance.family);

        _playVersusEffect = _PlayVersusEffect();
        StartCoroutine(_playVersusEffect);
    }

    private bool visiableEnemy = true;

    private IEnumerator _playVersusEffect = null;

    /// <summary>
    /// After 0.2 seconds and one more frame, it shows the versus effect and both titles, hides the
    /// league object, shakes the camera and vibrates.
    /// </summary>
    private System.Collections.IEnumerator _PlayVersusEffect()
    {
        yield return new WaitForSeconds(0.2f);

        yield return null;

        versusEffect.SetActive(true);
        objectLeague.SetActive(false);
        myInfo.TitleActive(true);
        enemyInfo.TitleActive(true);

        battleReady.ShakeCamera();
        Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.SYSTEM_PVP_BATTLE_START);
    }

    public void OnStartLoading()
    {

    }

    /// <summary>
    /// Undoes a search start: ends the render object's search and shows the money bar again.
    /// </summary>
    private void _EndBattleUI()
    {
        battleReady.Cancel();
        PopupManager.UnHide("MoneyBarPopup");
    }

    /// <summary>
    /// Restores the spawned object before destroying it, then clears the reference so a second call
    /// does nothing.
    /// </summary>
    private void _ClearRenderObject()
    {
        if (battleReady != null)
        {
            battleReady.Restore();
            Destroy(battleReady.gameObject);
            battleReady = null;
        }
    }

    public void OnClickLeagueReward()
    {
        PopupManager.Open<LeagueRewardInfoPopup>();
    }

    public void OnClickLeagueRanking()
    {
        PopupManager.Open<LeaguePopup>();
    }

    public void OnClickEquip()
    {
        PopupManager.Open<EquipPresetPopup>();
    }

    public void OnClickFriendlyBattlePopup()
    {
        PopupManager.Open<RequestFriendlyBattlePopup>(new RequestFriendlyBattlePopupData(FRIENDLY_BATTLE_TYPE.FRIEND));
    }

    /// <summary>
    /// Estimates over 300 seconds show a capped "over 5 min" text. Otherwise the duration is shown;
    /// for example, 125 becomes a TimeSpan of 2 min 5 s, formatted by DurationIndicator.
    /// </summary>
    private void _OnUpdateMatchEstiamtedTime(int estimatedSeconds)
    {
        if (estimatedSeconds > 300)
        {
            matchEstimatedTimeLabel.text = string.Format("{0} ({1})", Localization.Get("Label_estimatedtime"),Localization.Format("Label_over", string.Format("{0}{1}", 5, Localization.Get("CODE_MIN"))));
        }
        else
        {
            TimeSpan indicatedTime = TimeSpan.FromSeconds(estimatedSeconds);
            matchEstimatedTimeLabel.text = string.Format("{0} ({1})", Localization.Get("Label_estimatedtime"), DurationIndicator.SecondsToString(indicatedTime));
        }
    }

    /// <summary>
    /// Updates the elapsed server time once per real second until the battle-server connection flag
    /// is set. After 5 minutes it shows the capped text and stops.
    /// </summary>
    private IEnumerator _UpdateMatchingElapsedTime()
    {
        DateTime startTime = Util.GetServerTime();
        DateTime currentTime = startTime;
        TimeSpan elapsedTime = TimeSpan.MinValue;

        while (_connectingBattleServer == false)
        {
            currentTime = Util.GetServerTime();
            elapsedTime = currentTime - startTime;

            if (elapsedTime.TotalMinutes > 5)
            {
                elapsedTimeLabel.text = string.Format("{0} ({1})", Localization.Get("Label_Serching"), Localization.Format("Label_over", string.Format("{0}{1}", 5, Localization.Get("CODE_MIN"))));
                yield break;
            }
            else if(elapsedTime.TotalSeconds > 0)
            { 
                elapsedTimeLabel.text = string.Format("{0} ({1})", Localization.Get("Label_Serching"), DurationIndicator.SecondsToString(elapsedTime));
                // WaitForSecondsRealtime keeps the update rate independent of Time.timeScale.
                yield return new WaitForSecondsRealtime(1);
            }
        }
    }
}
