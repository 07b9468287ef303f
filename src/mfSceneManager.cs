/*
 * Drives two linked state machines: the UI-level game zone, where each zone maps to popups that
 * are opened on entry and closed on leaving, and the Unity scene load behind it. ChangeScene fills
 * additiveLevel, loadingSceneName and nextZone, then either loads a level directly or swaps to
 * TempLoadingScene. Once the loading popup has opened, its callback loads the scene asset bundle,
 * and LoadLevel brings in the main and additive scenes asynchronously. When loading ends,
 * LoadLevel enters nextZone through ChangeGameZone and may close the loading popup. A notice-board
 * step then queues once-a-day lobby popups and reports the lobby entry to the server.
 */
using UnityEngine;
using System.Collections;
using MAFIA;
using System;
using System.Collections.Generic;
using MafiaDebug;

/// <summary>
/// Singleton that owns all scene and zone state. It starts coroutines, so it must be an active
/// component. While it is enabled, its GetPrepareList handler stays subscribed to AssetPool.
/// </summary>
public class mfSceneManager : Singleton.Singleton<mfSceneManager>
{
    #region SCENE MANAGE

    /// <summary>
    /// 로딩 씬에 표시될 카메라.
    /// </summary>
    [SerializeField]
    public GameObject loadingSceneCamera;
    /// <summary>
    /// Scene name for the agit. SCENE_AGIT and SCENE_STORY overwrite it from arguments[0] before it
    /// is copied into loadingSceneName.
    /// </summary>
    string agitName = "Agit1";

    /// <summary>
    /// 맵 이름.
    /// </summary>
    string mapName = "CaliCity";

	/// <summary>
	/// 이전 게임 존.
	/// </summary>
	[System.NonSerialized]
	public GAME_ZONE_TYPE prevZone = GAME_ZONE_TYPE.None;
	/// <summary>
	/// 현재 게임 존.
	/// </summary>
	[System.NonSerialized]
	public GAME_ZONE_TYPE nowZone = GAME_ZONE_TYPE.None;

    /// <summary>
    /// 다음 게임 존.
    /// </summary>
    [System.NonSerialized]
    public GAME_ZONE_TYPE nextZone = GAME_ZONE_TYPE.None;

    /// <summary>
    /// Additive하게 추가될 하위 씬을 서술한다.
    /// </summary>
    List<string> additiveLevel = new List<string>();

    /// <summary>
    /// 진입한 게임 존 스택.
    /// </summary>
    Stack<GAME_ZONE_TYPE> zoneStack = new Stack<GAME_ZONE_TYPE>();

    /// <summary>
    /// 씬 변경 정보.
    /// </summary>
    public SceneChangeData sceneChangeData = new SceneChangeData();

    /// <summary>
    /// 씬 로드가 끝나면 로딩 페이지를 자동으로 닫을지 여부.
    /// </summary>
    public bool autoCloseLoadingPage = true;

    /// <summary>
    /// 전투 초기화 여부.
    /// </summary>
    public bool battleInitialized;

    /// <summary>
    /// 이전 씬 타입.
    /// </summary>
    SCENE_TYPE prevScene;

    /// <summary>
    /// 현재 씬 타입.
    /// </summary>
    [System.NonSerialized]
    public SCENE_TYPE nowScene;

    public SCENE_TYPE NowScene
    {
        get { return nowScene; }
    }

    public GAME_ZONE_TYPE NowZone
    {
        get { return nowZone; }
    }

    /// <summary>
    /// 로딩 씬 로드에 필요한 값들을 서술합니다.
    /// </summary>
    string loadingSceneName;

    /// <summary>
    /// AsyncOperation 타입의 로딩 값.
    /// </summary>
    AsyncOperation asyncOperation;
    /// <summary>
    /// Invoked from LoadingPopupCallbackOpen once the loading popup has opened, after the bundle
    /// load has started. LoadingPopupCallbackClose resets it to null, so a callback fires for at
    /// most one loading page.
    /// </summary>
    public System.Action loadingPageOpenCallback;

    /// <summary>
    /// 로딩 퍼센트를 반환합니다.
    /// </summary>
    public float LoadingSceneProgress
    {
        get
        {
            // asyncOperation is replaced for each additive scene and set to null by
            // _CloseLoadingPage. Progress therefore restarts for each scene and reads 0 once the
            // page is closed or before LoadSceneAsync has been called.
            if (_AsyncOperationStarted && asyncOperation != null)
            {
                return asyncOperation.progress;
            }
            return 0;
        }
    }

    /// <summary>
    /// Untiy Async 오퍼레이션 시작 여부
    /// </summary>
    bool _AsyncOperationStarted = false;

    /// <summary>
    /// 로딩하는 씬들의 수를 반환한다.
    /// </summary>
    [NonSerialized]
    int totalLoadingSceneCount = 0;

    /// <summary>
    /// Sum of additiveLevel.Count, AssetPool.PrepareCount and 1 for the main scene, set inside
    /// LoadLevel after CheckPrepare. It stays 0 until then.
    /// </summary>
    public int LoadingSceneTotalCount
    {
        get { return totalLoadingSceneCount; }
    }

    /// <summary>
    /// 로딩 하는 씬 중 현재의 번호를 반환한다.
    /// </summary>
    [NonSerialized]
    int currentLoadingSceneCount = 0;

    /// <summary>
    /// 로딩 하는 씬 중 현재의 번호를 반환한다.
    /// </summary>
    public int LoadingSceneCurrentCount
    {
        // Adds the resource manager's prepare progress to the count of additive scenes started.
        // The value rises through the prepare phase and then through the additive scenes toward
        // LoadingSceneTotalCount.
        get { return currentLoadingSceneCount + Singleton.Singleton<ResourceManager>.Instance.currentPrepareCount; }
    }

    /// <summary>
    /// Name shown for the current load step: "prepare" while assets are prepared, then the main
    /// level name, then each additive scene name in turn.
    /// </summary>
    string currentLoadingSceneName;
    public string LoadingSceneName
    {
        get { return currentLoadingSceneName; }
    }

	/// <summary>
	/// The loading camera starts disabled. LoadEmptyScene turns it on when TempLoadingScene is
	/// loaded.
	/// </summary>
	void Start()
	{
		// 최초 로딩에 한번 실행됨.
		EnableLoadingSceneCamera(false);
	}

    public bool IsCashShopZone(GAME_ZONE_TYPE zone)
    {
        return zone == GAME_ZONE_TYPE.Shop;
    }

    /// <summary>
    /// Stack.ToArray lists the newest entry first, so index 0 is the zone just entered and is
    /// skipped. Example: pushes Lobby, Shop, Character give [Character, Shop, Lobby]. Shop returns
    /// true and Character returns false. A stack of one entry always gives false.
    /// </summary>
    public bool IsAlreadyStackZone(GAME_ZONE_TYPE zone)
    {
        var enumerator = zoneStack.ToArray();
        if (enumerator.Length <= 1)
        {
            return false;
        }

        for (int i = 1; i < enumerator.Length; ++i)
        {
            if (enumerator[i] == zone)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The Stack enumerator walks from the newest entry down and returns the first zone that is not
    /// Shop. Example: pushes Lobby, Character, Shop return Character. An empty stack, or one
    /// holding only Shop, returns None.
    /// </summary>
    public GAME_ZONE_TYPE GetLastCommonZone()
    {
        var enumerator = zoneStack.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (!IsCashShopZone(enumerator.Current))
            {
                return enumerator.Current;
            }
        }
        return GAME_ZONE_TYPE.None;
    }

    /// <summary>
    /// Runs when ChangeGameZone targets the zone that is already current. Shop only refreshes the
    /// open shop popup's data. Lobby goes through _EnterGameZone again, which clears the stack and
    /// pushes Lobby anew. Other zones do nothing.
    /// </summary>
    void _UpddateCurrentGameZone(GAME_ZONE_TYPE zone, object zoneData = null)
    {
        switch (zone)
        {
            case GAME_ZONE_TYPE.Shop:
                if (zoneData == null)
                {
                    //캐쉬샵 자체데이터가 없는 갱신은 마성상자만 허용.
                    PopupManager.UpdateData<CashShopPopup>(DefsShop.CASH_SHOP_TYPE.master_shop_box);
                }
                else
                {
                    PopupManager.UpdateData<CashShopPopup>(zoneData);
                }
                break;

            case GAME_ZONE_TYPE.Lobby:
                _EnterGameZone(GAME_ZONE_TYPE.Lobby,zoneData);
                break;
        }
    }

    /// <summary>
    /// The popups to close are chosen by prevZone, the zone just left, set in _EnterGameZone. The
    /// zone argument does not pick the case, and zones with no case close nothing.
    /// </summary>
    void _ExitGameZone(GAME_ZONE_TYPE zone,object exitZoneData = null)
    {
        switch (prevZone)
        {
            case GAME_ZONE_TYPE.Login:
                {
                    // Leaving Login or Battle also runs notification checks. Leaving Battle
                    // additionally runs the app status check before them.
                    NotificationManager.Instance.CheckNotificationLoginExit();
                }
                break;

            case GAME_ZONE_TYPE.Battle:
                {
                    AppStatusChecker.Instance.CheckUDW();
                    NotificationManager.Instance.CheckNotificationBattleExit();
                }
                break;

            case GAME_ZONE_TYPE.Lobby:
                {
                    PopupManager.Close<LobbyMenuPopup>();
                }
                break;

            case GAME_ZONE_TYPE.PVPBattleReady:
                {
                    PopupManager.Close<ReadyForBattlePopup>();
                    PopupManager.Close<PvPBoxInfoPopup>();
                    PopupManager.Close<BoxInfoPopup>();
                }
                break;

            case GAME_ZONE_TYPE.SponsorBattleReady:
                {
                    PopupManager.Close<SponsorBattlePopup>();
                    PopupManager.Close<BoxInfoPopup>();
                }
                break;

            case GAME_ZONE_TYPE.Story:
                {
                    PopupManager.Close<StoryModePopup>();
                }
                break;

            case GAME_ZONE_TYPE.Shop:
                {
                    PopupManager.Close<CashShopPopup>();
                }
                break;

            case GAME_ZONE_TYPE.JobList:
                {
                    PopupManager.Close<JobListPopup>();
                }
                break;

            case GAME_ZONE_TYPE.Character:
                {
                    PopupManager.Close<CharacterPopup>();
                    PopupManager.Close<CharacterDetailLevelPopup>();
                }
                break;

            case GAME_ZONE_TYPE.Family:
                {
                    PopupManager.Close<FamilyPopup>();
                }
                break;

            case GAME_ZONE_TYPE.Car:
                {
                    PopupManager.Close<CarPopup>();
                }
                break;

            case GAME_ZONE_TYPE.Gun:
                {
                    PopupManager.Close<GunPopup>();
                    PopupManager.Close<GunInfoPopup>();
                }
                break;

            case GAME_ZONE_TYPE.MemberCollection:
                {
                    PopupManager.Close<MemberCollectionPopup>();
                }
                break;

            case GAME_ZONE_TYPE.GunAddOnAndAccessory:
                {
                    PopupManager.Close<AddOnAndAccessoryPopup>();
                }
                break;
            case GAME_ZONE_TYPE.BattleList:
                {
                    PopupManager.Close<BattleListPopup>();
                }
                break;
            case GAME_ZONE_TYPE.ChallengeModeList:
                {
                    PopupManager.Close<ChallengeListPopup>();
                }
                break;
            case GAME_ZONE_TYPE.ChallengeMode:
                {
                    PopupManager.Close<ChallengeModePopup>();
                }
                break;
            case GAME_ZONE_TYPE.AdvertismentReward:
                {
                    PopupManager.Close<AdvertisementRewardPopup>();
                }
                break;
            case GAME_ZONE_TYPE.FamilyBattle:
                {
                    PopupManager.Close<FamilyBattleScenePopup>();
                }
                break;
        }

	}

    /// <summary>
    /// Used as the open callback of each zone popup, so the previous zone's popups close only after
    /// the new zone's popup has opened. The guard skips cleanup when the zone did not actually
    /// change, such as Lobby re-entered from _UpddateCurrentGameZone.
    /// </summary>
    void _ExitGameZoneCallBack(PopupBase popupBase)
    {
        if (nowZone == prevZone)
            return;
        _ExitGameZone(nowZone, _exitZoneData);
    }

    /// <summary>
    /// Exit data stored by _EnterGameZone for the next _ExitGameZone call. ChangeGameZone never
    /// passes exitZoneData on, so it is null on those paths.
    /// </summary>
    object _exitZoneData;

    /// <summary>
    /// prevZone must be set before the switch, because _ExitGameZone reads it to close the old
    /// zone's popups. Zones that open no popup (Login, Battle and default) call the exit callback
    /// directly.
    /// </summary>
    void _EnterGameZone(GAME_ZONE_TYPE zone, object enterZoneData = null, object exitZoneData = null)
    {
        prevZone = nowZone;
        nowZone = zone;
        _exitZoneData = exitZoneData;

		switch (nowZone)
		{
			case GAME_ZONE_TYPE.Title:
                {
                    NotificationManager.Instance.SetNotificationStop(true);
                    // Title and Login stop notifications. Lobby, Story and the battle-ready zones
                    // re-enable them in some cases, shown below.
                    PopupManager.Open<MainTitlePopup>(null, _ExitGameZoneCallBack);
                }
				break;

			case GAME_ZONE_TYPE.Login:
				{
                    NotificationManager.Instance.SetNotificationStop(true);
                    _ExitGameZoneCallBack(null);
				}
				break;

			case GAME_ZONE_TYPE.Lobby:
                {
                    if (Singleton.Singleton<TutorialManager>.Instance.isPlaying == false)
                    {
                        NotificationManager.Instance.SetNotificationStop(false);
                    }
                    // Entering Lobby empties the zone stack, so Lobby becomes the bottom entry
                    // once it is pushed below. GetLastCommonZone and IsAlreadyStackZone then only
                    // see zones entered since the last Lobby.
                    zoneStack.Clear();

                    PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.Default));
                    PopupManager.Open<LobbyMenuPopup>(null, _ExitGameZoneCallBack, null, true);
                }
				break;

            case GAME_ZONE_TYPE.Battle:
                {
                    NotificationManager.Instance.SetNotificationStop(true);

					MasterData.WASObject_Story storyInfo = null;
					// Reads the most recent story play info. During a tutorial whose spot is 1,
					// the popup name given to CloseAll is BlackScreenPopup instead of
					// LoadingPagePopup.
					Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out storyInfo, 1);
					if (Singleton.Singleton<TutorialManager>.Instance.isPlaying && storyInfo.story_spot == 1) {
						PopupManager.CloseAll("BlackScreenPopup");
					} else {
						PopupManager.CloseAll("LoadingPagePopup");
					}
                    // Fog is turned on for battle. Nothing in this class turns it off.
                    RenderSettings.fog = true;
                    _ExitGameZoneCallBack(null);
                }
                break;

			case GAME_ZONE_TYPE.PVPBattleReady:
                {
                    // Without caller data, the PVP ready popup opens in its PVP state. In both
                    // branches, notifications resume only when the zone came from Battle, and only
                    // after the popup has opened.
                    if (enterZoneData != null)
                    {                      
                        PopupManager.Open<ReadyForBattlePopup>(enterZoneData, (x) => 
                            {
                                _ExitGameZoneCallBack(x);
                                if (prevZone == GAME_ZONE_TYPE.Battle)
                                    NotificationManager.Instance.SetNotificationStop(false);
                            });
                    }
                    else
                    {                       
                        PopupManager.Open<ReadyForBattlePopup>(new ReadyForBattlePopupData(DefsEnum.BATTLE_POPUP_STATE.PVP), (x) => 
                            {
                                _ExitGameZoneCallBack(x);
                                if (prevZone == GAME_ZONE_TYPE.Battle)
                                    NotificationManager.Instance.SetNotificationStop(false);
                            });
                    }
                }
                break;

			case GAME_ZONE_TYPE.SponsorBattleReady:
                {
                    if (prevZone == GAME_ZONE_TYPE.Battle)
                        NotificationManager.Instance.SetNotificationStop(false);


                    PopupManager.Open<SponsorBattlePopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

            case GAME_ZONE_TYPE.Story:
                {
                    PopupManager.Open<StoryModePopup>(null, _ExitGameZoneCallBack, null, true);
                    NotificationManager.Instance.SetNotificationStop(false);
                }
                break;

            case GAME_ZONE_TYPE.Shop:
                {
                    // A null argument opens the shop on master_shop_box. This matches the default
                    // used by _UpddateCurrentGameZone.
                    if (enterZoneData == null)
                    {
                        PopupManager.Open<CashShopPopup>(DefsShop.CASH_SHOP_TYPE.master_shop_box, _ExitGameZoneCallBack, null, true);
                    }
                    else
                    {
                        PopupManager.Open<CashShopPopup>(enterZoneData, _ExitGameZoneCallBack, null, true);
                    }
                }
                break;

			case GAME_ZONE_TYPE.JobList:
                {
                    PopupManager.Open<JobListPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

			case GAME_ZONE_TYPE.Character:
                {
                    PopupManager.Open<CharacterPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

			case GAME_ZONE_TYPE.Family:
                {
                    PopupManager.Open<FamilyPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

			case GAME_ZONE_TYPE.Car:
                {
                    PopupManager.Open<CarPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

			case GAME_ZONE_TYPE.Gun:
                {
                    PopupManager.Open<GunPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

			case GAME_ZONE_TYPE.MemberCollection:
                {
                    PopupManager.Open<MemberCollectionPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

            case GAME_ZONE_TYPE.GunAddOnAndAccessory:
                {
                    PopupManager.Open<AddOnAndAccessoryPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;

            case GAME_ZONE_TYPE.BattleList:
                {
                    PopupManager.Open<BattleListPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;
            case GAME_ZONE_TYPE.ChallengeModeList:
                {
                    PopupManager.Open<ChallengeListPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;
            case GAME_ZONE_TYPE.ChallengeMode:
                {
                    // A boxed uint argument is used as the challenge index. Otherwise the index
                    // comes from the user's playing challenge. If there is none, an error message
                    // is shown whose OK button restarts through CEO.RestartSimple.
                    if(enterZoneData != null && enterZoneData is uint)
                        PopupManager.Open<ChallengeModePopup>((uint)enterZoneData, _ExitGameZoneCallBack, null, true);
                    else
                    {
                        var chall_info = Singleton.Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();
                        if (chall_info != null)
                            PopupManager.Open<ChallengeModePopup>(chall_info.challenge_idx, _ExitGameZoneCallBack, null, true);
                        else
                            PopupManager.InfoOK_Text(Localization.Get("CODE_Error_Get_challengeInfo"),CEO.Instance.RestartSimple);
                    }
                }
                break;
            case GAME_ZONE_TYPE.AdvertismentReward:
                {
                    PopupManager.Open<AdvertisementRewardPopup>(null, _ExitGameZoneCallBack, null, true);
                }
                break;
            case GAME_ZONE_TYPE.FamilyBattle:
                {
                    PopupManager.Open<FamilyBattleScenePopup>(enterZoneData, _ExitGameZoneCallBack, null, true);
                }
                break;
            default:
                {
                    _ExitGameZoneCallBack(null);
                }
                break;
        }

        // The zone is pushed after the switch, so Lobby's Clear runs first. Re-entering the same
        // zone type pushes it again.
        zoneStack.Push(nowZone);

		// Battle is left out because its music is not started here.
		if (nowZone != GAME_ZONE_TYPE.Battle)
		{
			SoundManager.Instance.BGM.PlayBGM(nowZone);
		}   
	}

	/// <summary>
	/// None is ignored. The current zone gets an in-place update instead of a re-entry.
	/// exitZoneData is not forwarded.
	/// </summary>
	public void ChangeGameZone(GAME_ZONE_TYPE zone,object exitZoneData = null,object enterZoneData= null)
    {
        if (zone == GAME_ZONE_TYPE.None)
            return;

		if (nowZone == zone)
        {
            _UpddateCurrentGameZone(nowZone, enterZoneData);
            return;
        }
        _EnterGameZone(zone, enterZoneData);
	}

    /// <summary>
    /// Entry point for string names. Enum.Parse throws on a name that is not a member. For Shop,
    /// enterZone must name a CASH_SHOP_TYPE; a null there also throws. Any exception, including one
    /// thrown inside ChangeGameZone, is caught and logged as an invalid zone name.
    /// </summary>
    public void ChangeGameZone(string zoneName,string enterZone=null)
    {
        try
        {
            GAME_ZONE_TYPE zone = (GAME_ZONE_TYPE)Enum.Parse(typeof(GAME_ZONE_TYPE), zoneName);

            object enumValue = (zone == GAME_ZONE_TYPE.Shop) ? Enum.Parse(typeof(DefsShop.CASH_SHOP_TYPE), enterZone) : null;
            ChangeGameZone(zone,null,enumValue);
        }
        catch
        {
            UnityEngine.Debug.LogErrorFormat("ChangeGameZone Invalid Zone Name : {0}",zoneName);
        }
    }
    #region Loading Scene Control

    public void EnableLoadingObject(bool enable)
    {
		if (enable)
		{
			_ShowLoadingPage(null);
		}
		else
		{
			_CloseLoadingPage();
		}
    }

	private void _ShowLoadingPage(string customName = null)
	{
		// If the loading popup is already open, its open-end event has passed. The close and open
		// callbacks are attached to the existing popup, and the open callback is invoked at once
		// so the bundle load still starts.
		if (CEO.Instance.IsOpenedPopup(typeof(LoadingPagePopup).ToString()))
		{
			PopupManager.GetPopupBase(typeof(LoadingPagePopup).ToString(), (popupbase) =>
			{
				popupbase.popupBaseData.callbackCloseEnd += LoadingPopupCallbackClose;
				popupbase.popupBaseData.callbackOpenEnd += LoadingPopupCallbackOpen;

				LoadingPopupCallbackOpen(null);
			});
		}
		else
		{
			LoadingPagePopupData data = null;
			// With no custom name, the page is labelled with loadingSceneName, which ChangeScene
			// must have set first.
			if (string.IsNullOrEmpty(customName))
			{
				data = new LoadingPagePopupData(loadingSceneName);
			}
			else
			{
				data = new LoadingPagePopupData(customName);
			}
			//
			// 로딩팝업이 열릴때 스토리 팝업이 열려있는 상태라면 꺼줘야 한다.
			//
			PopupManager.Close<StoryPreLoadingPopup>();
			PopupManager.Open<LoadingPagePopup>(data, LoadingPopupCallbackOpen, LoadingPopupCallbackClose);
		}
	}

    /// <summary>
    /// Besides closing the page, this restores autoCloseLoadingPage for the next load and drops the
    /// async operation, so LoadingSceneProgress reads 0 afterwards.
    /// </summary>
    private void _CloseLoadingPage()
    {
		PopupManager.Close<LoadingPagePopup>();
        autoCloseLoadingPage = true;
        asyncOperation = null;
    }

	/// <summary>
	/// 로딩 패널 열린후 호출되는 콜백 함수.
	/// </summary>
	private void LoadingPopupCallbackOpen(PopupBase popup)
	{
		// Scene loading begins only after the loading page has opened. It loads whatever
		// loadingSceneName holds at this moment.
		LoadSceneAssetBundle(loadingSceneName);         
		Singleton.Singleton<SoundManager>.Instance.BGM.FadeOutBGM();    
     
        if(loadingPageOpenCallback != null)
            loadingPageOpenCallback();
        
	}

    /// <summary>
    /// LoadLevel clears nextZone after entering it, so this enters a zone only when the page closes
    /// with a zone still pending. The flag reset makes LoadingSceneProgress read 0 until the next
    /// LoadSceneAsync.
    /// </summary>
    private void LoadingPopupCallbackClose(PopupBase popup = null)
    {
		if (nextZone != GAME_ZONE_TYPE.None)
		{
			ChangeGameZone(nextZone);
		}
        loadingPageOpenCallback = null;
        _AsyncOperationStarted = false;
    }
    #endregion

    /// <summary>
    /// 특정 씬 타입으로 씬을 변경하며 인수를 사용합니다.
    /// </summary>
    /// <param name="sceneType"> Scene Type </param>
    /// <param name="arguments"> 인수. 가변형 오브젝트</param>
    public void ChangeScene(SCENE_TYPE sceneType, params object[] arguments)
    {
		// The shared lists and managers are reset before the switch. Every scene type, including
		// an unknown one, therefore starts with an empty additiveLevel.
		Singleton.Singleton<SoundManager>.Instance.ResetAudioListener();

		additiveLevel.Clear();

        Singleton.Singleton<BeaconTool.BeaconPositionManager>.Instance.ClearBeacons();
        Singleton.Singleton<MafiaCameraManager>.Instance.Clear();

        switch (sceneType)
        {
			case SCENE_TYPE.SCENE_BOOTSTRAP:		//< 부트스트랩
                {
                    totalLoadingSceneCount = 0;
                    currentLoadingSceneCount = 0;

                    // Bootstrap and Title load by scene name through LoadLevel, without an asset
                    // bundle or TempLoadingScene, and set no nextZone.
                    StartCoroutine(LoadLevel("Bootstrap"));
                }
				break;

			case SCENE_TYPE.SCENE_TITLE:			//< 타이틀
                {
                    totalLoadingSceneCount = 0;
                    currentLoadingSceneCount = 0;

                    StartCoroutine(LoadLevel("Title"));
                }
				break;

            case SCENE_TYPE.SCENE_LOGIN:            //< 로그인
                {
                    totalLoadingSceneCount = 0;
                    currentLoadingSceneCount = 0;
                    
                    // arguments[0] is the scene name. The zone changes right away, because
                    // LoadLevel's first step is a yield and the load itself starts on a later
                    // frame.
                    StartCoroutine(LoadLevel(arguments[0] as string));
                    ChangeGameZone(GAME_ZONE_TYPE.Login);
                }
                break;

			case SCENE_TYPE.SCENE_NOTICEBOARD:      //< 공지사항
				{
					totalLoadingSceneCount = 0;
					currentLoadingSceneCount = 0;
					StartCoroutine(LoadLevel(arguments[0] as string));
					ChangeGameZone(GAME_ZONE_TYPE.NoticeBoard);
				}
				break;

            case SCENE_TYPE.SCENE_AGIT:				//< 아지트
                {
                    // 아지트 설정에 변수 설정.
                    // 아지트를 변경하여 등장시킴.
                    agitName = arguments[0] as string;

                    // 로비도 로드한다.
                    additiveLevel.Add("Lobby");
					loadingSceneName = agitName;
                    // After the notice board, or during the BATTLE_01 or BATTLE_02 tutorial, the
                    // agit bundle and scene load at once without TempLoadingScene and without a
                    // pending zone. Otherwise arguments[1] must be a boxed zone that LoadLevel
                    // enters when done.
                    if (nowZone == GAME_ZONE_TYPE.NoticeBoard || Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_01
                        || Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_02)
                    {
                        LoadSceneAssetBundle(loadingSceneName);          
                    }
                    else
                    {
                        nextZone = (GAME_ZONE_TYPE)arguments[1];
                        LoadEmptyLoadingScene(true);
                    }
                }
				break;

			case SCENE_TYPE.SCENE_BATTLE:			//< 전투
				{
                    // The battle type name is loaded as an additive scene on top of the map named
                    // by arguments[0].
                    var currentType = Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetBattleTypeName();
					mapName = arguments[0] as string;

					nextZone = GAME_ZONE_TYPE.Battle;
					loadingSceneName = arguments[0] as string;
                    additiveLevel.Add(currentType);

                    // The loading page is kept open when LoadLevel ends. _CloseLoadingPage later
                    // sets this flag back to true.
                    autoCloseLoadingPage = false;

                    mfObjectPoolManager.Instance.ClearAll();
					LoadEmptyLoadingScene(true);
				}
				break;

            case SCENE_TYPE.SCENE_TEST_G:
                {
                    mapName = arguments[0] as string;
                    additiveLevel.Add("Test_G");

                    loadingSceneName = arguments[0] as string;
                    nextZone = GAME_ZONE_TYPE.Battle;
                    mfObjectPoolManager.Instance.ClearAll();

                    LoadEmptyLoadingScene(true);
                }
                break;

            case SCENE_TYPE.SCENE_STORY:            //< story
                {
                    agitName = arguments[0] as string;
                    additiveLevel.Add("Lobby");
                    loadingSceneName = agitName;

                    nextZone = GAME_ZONE_TYPE.Story;
                    LoadEmptyLoadingScene(true);
                }
                break;
            case SCENE_TYPE.SCENE_FAMILYBATTLEMAP:
                {
                    mapName = loadingSceneName = "FamilyBattleMap";
                    nextZone = GAME_ZONE_TYPE.FamilyBattle;
                    mfObjectPoolManager.Instance.ClearAll();
                    LoadEmptyLoadingScene(true); 
                }
                break;
                
            default:
                // Unknown scene types return here, so prevScene and nowScene keep their old
                // values.
                return;
        }

        // nowScene is updated only after the switch. Coroutines started above first yield a frame,
        // so they observe the new value.
        prevScene = nowScene;
        nowScene = sceneType;
    }

    public void EnableLoadingSceneCamera(bool enable)
    {
        loadingSceneCamera.SetActive(enable);
    }

    /// <summary>
    /// Records what to load in a fresh sceneChangeData, then replaces the current scenes with
    /// TempLoadingScene. The real scene load happens later, from the loading popup's open callback.
    /// </summary>
    public void LoadEmptyLoadingScene(bool showLoadPopup)
    {
        sceneChangeData = new SceneChangeData();
        sceneChangeData.showLoadingPopup = showLoadPopup;
        sceneChangeData.loadSceneName = loadingSceneName;
        StartCoroutine(LoadEmptyScene());
    }

    IEnumerator LoadEmptyScene()
    {
        totalLoadingSceneCount = 0;
        currentLoadingSceneCount = 0;

        // The bundle of every currently loaded scene is unloaded before TempLoadingScene replaces
        // them. Bundle names follow the "scene__" + lowercase format of UnLoadSceneAssetBundle.
        var sceneCount = UnityEngine.SceneManagement.SceneManager.sceneCount;
        for (int i = 0; i < sceneCount; i++)
        {
            string levelName = UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name;

            UnLoadSceneAssetBundle(levelName);
        }

        EnableLoadingSceneCamera(true);
        // LoadScene without a mode replaces all loaded scenes. The loading camera was enabled just
        // before this call.
        UnityEngine.SceneManagement.SceneManager.LoadScene("TempLoadingScene");
        MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel TempLoadingScene Loaded");
        yield return null;
    }

    /// <summary>
    /// 씬 로딩 ( 에셋 번들로부터 ).
    /// </summary>
    public void LoadSceneAssetBundle(string sceneName)
    {
        totalLoadingSceneCount = 0;
        currentLoadingSceneCount = 0;

        StartCoroutine(_LoadLevelFromAssetBundle(sceneName));
    }

    public void UnLoadSceneAssetBundle(string sceneName)
    {
        // Example: "CaliCity" maps to bundle name "scene__calicity". _LoadSceneAssetBundle uses
        // the same format, so load and unload match.
        ResourceManager.Instance.UnloadAssetBundle(string.Format("scene__{0}", sceneName.ToLower()));
    }

    void _LoadSceneAssetBundle(string sceneName)
    {
        // 아지트, 같은것만 로드해주면 되므로 인수는 필요없다. ( 필요하다면 불러와주면 됨. )
        ResourceManager.Instance.LoadAssetBundleData(string.Format("scene__{0}", sceneName.ToLower()), true);
    }

    IEnumerator _LoadLevelFromAssetBundle(string levelName)
    {
        // The first yield lets ChangeScene finish and set nowScene before the battle check below.
        yield return null;

        _LoadSceneAssetBundle(levelName);

        // Additive scene bundles are loaded only for battle, one per frame. Other scene types load
        // only the main bundle.
        if (nowScene == SCENE_TYPE.SCENE_BATTLE)
        {
            for (int i = 0 ; i < additiveLevel.Count ; ++i)
            {
                _LoadSceneAssetBundle(additiveLevel[i]);
                yield return null;
            }
        }

        MafiaDebug.Debug.Log("[AssetBundle]", "Start Loading level");
        yield return StartCoroutine(LoadLevel(levelName));
        MafiaDebug.Debug.Log("[AssetBundle]", "End Loading level");
    }
    /// <summary>
    /// 씬 로드 코루틴.
    /// </summary>
    IEnumerator LoadLevel(string levelName)
    {
		MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel Start");
        // Counters are reset only after this yield, so callers that start the coroutine see the
        // old state for one frame.
        yield return null;

        battleInitialized = false;
        _AsyncOperationStarted = false;
        asyncOperation = null;
        currentLoadingSceneName = "prepare";

		MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel Prepare");
        // CheckPrepare runs first so that PrepareCount is known. The GetPrepareList handler below
        // feeds it using nextZone. Example: one additive scene and three prepare assets give 1 + 3
        // + 1 = 5.
        yield return StartCoroutine(Singleton.Singleton<AssetPool>.Instance.CheckPrepare());
        totalLoadingSceneCount = additiveLevel.Count
                + Singleton.Singleton<AssetPool>.Instance.PrepareCount
                + 1; // 초기 로드씬 한개를 추가한다.

        yield return StartCoroutine(Singleton.Singleton<AssetPool>.Instance.Prepare());

		MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel Prepare Done");

        yield return null;
        currentLoadingSceneName = levelName;
        MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadLevel Loading level {0}", levelName));

        asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName);
        _AsyncOperationStarted = true;

        // With activation held, Unity stops progress at 0.9 until allowSceneActivation is set.
        // This loop waits for that point, then lets the scene activate. Each additive scene below
        // repeats the same pattern.
        asyncOperation.allowSceneActivation = false;
        while (asyncOperation.progress < 0.9f)
        {
            yield return null;
        }

        MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadLevel Loading level {0} Done.", levelName));
        asyncOperation.allowSceneActivation = true;

        for (int i = 0 ; i < additiveLevel.Count ; ++i)
        {
            string additiveLevelName = additiveLevel[i];
            currentLoadingSceneName = additiveLevelName;
            ++currentLoadingSceneCount;
            MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadLevel Loading level {0}", additiveLevelName));

            // Additive mode keeps the main level loaded. currentLoadingSceneCount counts each
            // additive scene as it starts.
            asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(additiveLevelName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            asyncOperation.allowSceneActivation = false;
            while (asyncOperation.progress < 0.9f)
            {
                yield return null;
            }

            MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadLevel Loading level {0} Done.", additiveLevelName));
            asyncOperation.allowSceneActivation = true;
        }
        yield return null;

		MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel ResetTimeScale");
        // Time scale is reset before the pending zone is entered and before the page is closed.
        Singleton.Singleton<TimeManager>.Instance.ResetTimeScale();
        if (nextZone != GAME_ZONE_TYPE.None)
        {
            MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadLevel ChangeGameZone {0}", nextZone));
            ChangeGameZone(nextZone);
            // Clearing nextZone stops LoadingPopupCallbackClose and GetPrepareList from acting on
            // the finished load.
            nextZone = GAME_ZONE_TYPE.None;
        }

		// Battle loads set this flag to false, so the loading page stays open after the load.
		if (autoCloseLoadingPage == true)
		{
			MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel CloseLoadingPage");
			_CloseLoadingPage();
		}

		MafiaDebug.Debug.Log("[AssetBundle]", "LoadLevel End");
    }

    #endregion

    #region PrepareList

    void OnEnable()
    {
        // The handler is removed in OnDisable, so AssetPool only calls it while this component is
        // enabled.
        Singleton.Singleton<AssetPool>.Instance.GetPrepareList += GetPrepareList;
    }

    void OnDisable()
    {
        Singleton.Singleton<AssetPool>.Instance.GetPrepareList -= GetPrepareList;
    }

    /// <summary>
    /// Adds assets to the list only while a battle is pending. Table battles add wave assets; story
    /// and sponsor battles add wave assets plus the player's party; other types add both parties.
    /// Item assets are added for every battle type.
    /// </summary>
    void GetPrepareList(ref List<PrepareAsset> maintainList)
    {
        if (nextZone == GAME_ZONE_TYPE.Battle)
        {
            switch (Singleton.Singleton<GameManager>.Instance.battleType)
            {
                case MafiaPacket.BattleType.PVE_TableBattle:
                    {
                        Singleton.Singleton<ItemManager>.Instance.GetStoryBattlePrepareList(Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.Spawn_TBattleWave_ID, ref maintainList);
                    }
                    break;
                case MafiaPacket.BattleType.PVE_Story:
                case MafiaPacket.BattleType.PVE_Sponsor:
                    {
                        Singleton.Singleton<ItemManager>.Instance.GetStoryBattlePrepareList(Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.Spawn_TBattleWave_ID, ref maintainList);

                        // [ myParty.Count = 1 ]              , myParty   = 현재 유저가 소유하고 있는 캐릭터
                        Singleton.Singleton<LocalUserData>.Instance.GetPrepareList(ref maintainList, LoadedAssetType.MyParty);
                    }
                    break;
                default:
                    {
                        // [ myParty.Count = 1 ]              , myParty   = 현재 유저가 소유하고 있는 캐릭터
                        Singleton.Singleton<LocalUserData>.Instance.GetPrepareList(ref maintainList, LoadedAssetType.MyParty);
                        // [ opponentParty.Count = 1 ]        , opponentParty
                        Singleton.Singleton<EnemyUserData>.Instance.GetPrepareList(ref maintainList, LoadedAssetType.OpponentParty);

                    }
                    break;
            }
            // [ weapon.Count = 3 + opponentParty.Count ]           , myWeapon1, myWeapon2, myWeapon3, enemyWeapon
            Singleton.Singleton<ItemManager>.Instance.GetPrepareList(ref maintainList);
        }
    }
    #endregion
    #region NoticeBoard & Agit

    public void ShowNoticeBoard()
    {
        MafiaDebug.Debug.Log("[Platform]", " NoticeBoardSceneController _ShowNoticeBoard");
        // The handler unsubscribes itself, so the main-title end event shows the notice board only
        // once per subscription.
        RadioStation.OnMainTitleEnd -= ShowNoticeBoard;
        StartCoroutine(_StartNoticeBoardStep());
    }

    bool _closingNoticeBoard = false;
    IEnumerator _StartNoticeBoardStep()
    {
		// When the cafe popup check passes, the close handler runs when that popup closes.
		// Otherwise it runs immediately and the wait loop below ends on the next check.
		if (GlobalValue.Instance.CheckNaverCafePopupOn() == true)
		{
			CEO.Instance.ShowNaverCafe(_OnCloseNoticeBoard);
		}
		else
		{
			_OnCloseNoticeBoard();
		}

        while (_closingNoticeBoard == false)
            yield return null;

        MafiaDebug.Debug.Log("[Platform]", " NoticeBoardSceneController _OnClose");
        NotificationManager.Instance.SetNotificationStop(false);
        // Lobby is entered only when no tutorial is playing. Notifications are re-enabled in
        // either case.
        if (Singleton.Singleton<TutorialManager>.Instance.isPlaying == false)
            Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    void _OnCloseNoticeBoard()
    {
        _closingNoticeBoard = true;
        RadioStation.OnClosekNaverHome -= this._OnCloseNoticeBoard;

        // The agit entry popups run unless a tutorial is both playing and forced-available.
        if (Singleton.Singleton<TutorialManager>.Instance.CheckAvailableForced() == false || !Singleton.Singleton<TutorialManager>.Instance.isPlaying)
            _OnAgitEntered();

        Singleton.Singleton<SystemAlarmManager>.Instance.StartAlarmSchedule();
    }

    void _OnAgitEntered()
    {
        //업데이트 팝업
        if (Util.GetServerTime().DayOfYear != Singleton.Singleton<LocalUserData>.Instance.lobby_count_datetime.DayOfYear || 
            Util.GetServerTime().Year != Singleton.Singleton<LocalUserData>.Instance.lobby_count_datetime.Year)
        {
            List<SequentialOpenPopupData> popupDatas = new List<SequentialOpenPopupData>();

            {
                // [0] = BASIC
                MasterData.MasterShopPackageBase[] packageInfo = Singleton.Singleton<CashShopManager>.Instance.GetMasterPackageInfoByShopType(DefsShop.CASH_SHOP_TYPE.master_shop_package1);

                for (int i = 0; i < packageInfo.Length; ++i)
                {
                    // Packages with PopupUse 0 are skipped. A missing PrefabPopup shows a designer
                    // error instead of queuing the package.
                    if (packageInfo[i].PopupUse == 0) continue;

                    if (String.IsNullOrEmpty(packageInfo[i].PrefabPopup))
                        Util.ShowErrorForDesigner(string.Format("패키지 : {0} 팝업 프리팹 잘못됨.", packageInfo[i].LocalizedName));
                    else
                    {
                        packageInfo[i].SendPackagePopup(false);
                        popupDatas.Add(new SequentialOpenPopupData(() => { return true; }, new NotificationProductsData(packageInfo[i])));
                    }
                }
            }

            {
                // 이벤트
                var pack = Singleton.Singleton<CashShopManager>.Instance.GetConditionCheckedPackage(DefsShop.PackagePopupCondition.GameEnter, Singleton.Singleton<LocalUserData>.Instance.lobby_count);
                if (pack != null)
                {
                    pack.SendPackagePopup(false);
                    popupDatas.Add(new SequentialOpenPopupData(() => { return true; }, new NotificationProductsData(pack)));
                }
            }

            if(popupDatas.Count > 0)
            {
                for (int i = 0; i < popupDatas.Count; ++i)
                {
                    // Only the last queued popup gets a replaced CheckOpen. It sends the lobby
                    // entry packet when the queue reaches it and still returns true, so the popup
                    // opens. With no popups, the packet is sent immediately.
                    if( i == popupDatas.Count - 1)
                        popupDatas[i].CheckOpen = () => 
                        {
                            _SendAgitEnterToWAS();
                            return true;
                        };
                    CEO.Instance.popupManager.EnqueueSequentialOpenPopup(popupDatas[i]);
                }
            }
            else
            {
                _SendAgitEnterToWAS();
            }
            
        }
        MasterData.MasterHotTime[] opendHotTimeList = MasterTable.Instance.GetOpendHotTime();

        // The hot-time popup is always enqueued. Its check opens it only when at least one hot
        // time is active, and it follows any package popups queued above.
        CEO.Instance.popupManager.EnqueueSequentialOpenPopup(new SequentialOpenPopupData(() => 
            { return opendHotTimeList != null && opendHotTimeList.Length != 0; },
            new PopupData(false, -1, "HotTimePopup", opendHotTimeList))
        );

        CEO.Instance.popupManager.ShowSequentialOpenPopups();
    }

    void _SendAgitEnterToWAS()
    {
        // Returns without sending when the server date matches the stored lobby count date.
        if (Util.GetServerTime().Date == Singleton.Singleton<LocalUserData>.Instance.lobby_count_datetime.Date)
        {
            return;
        }


        // The same-date test also covers the case where this runs later from the last queued
        // popup's CheckOpen.
        WAS_INCREASE_LOBBY_COUNT packet = new WAS_INCREASE_LOBBY_COUNT();
        packet.Send(false);
    }

    #endregion

}
