using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using MAFIA;
using Singleton;

/// <summary>
/// Runs the game as a whole: which stage it is in (title, lobby, matching, battle), the scene
/// changes between them, the server lookups that start a match or the family chat, the loading
/// indicator, the messages for server and network errors, and restart and quit.
/// </summary>
public class CEO : Singleton<CEO>
{
	public enum State
	{
		eNone,
		eLobby,
		eMatching,
		eBattle,
		eTutorialBattle,
	}

	/// <summary>
	/// Scene holding RestartGameSecenController, which tears down or resets the managers and goes
	/// back to the start.
	/// </summary>
	public const string RestartSceneName = "RestartGame";

	public bool debugMode = false;
	public bool debugOption_TestMode = false;
	public bool debugOption_TestLogin = false;

	/// <summary>
	/// Objects that only the battle needs, turned on while a battle is loaded.
	/// </summary>
	public GameObject[] systemAssets;

	[NonSerialized] public State state = State.eNone;
	[NonSerialized] public MailTiltleState mainTitleState = MailTiltleState.None;
	[NonSerialized] public float masterDataDownloadProgress;
	[NonSerialized] public bool userDataReceived = false;
	[NonSerialized] public bool simpleRestart = false;
	[NonSerialized] public bool lockAndroidBackButton = false;

	[NonSerialized] public bool active_noticeBoard = true;
	[NonSerialized] public bool active_naverPlug = true;

	[NonSerialized] public bool IsChallengeWin = false;
	[NonSerialized] public bool IsChallengeLose = false;

	[NonSerialized] public LOCAL_MAFIA_LANGUAGE language = LOCAL_MAFIA_LANGUAGE.None;

	[NonSerialized] public DateTime serverTime = DateTime.UtcNow;
	[NonSerialized] public TimeSpan serverToLocalTimeGap;

	/// <summary>
	/// Start point of the track the server picked for the battle being loaded.
	/// </summary>
	[NonSerialized] public int startPoint;

	public bool IsFirstStart { get; private set; }
	public Vector2 OriginalScreenSize { get; private set; }

	PopupManager _popupManager;

	public PopupManager popupManager
	{
		get
		{
			if (_popupManager == null)
			{
				_popupManager = PopupManager.FindInstance();
				if (_popupManager == null)
				{
					GameObject go = new GameObject(typeof(PopupManager).Name);
					go.transform.parent = transform;
					_popupManager = go.AddComponent<PopupManager>();
					_popupManager.popupParent = go.transform;
				}
			}
			return _popupManager;
		}
	}

	public string CountryCode
	{
		get { return Singleton<NativeManager>.Instance.nativeController.NativeLocale.CountryCode; }
	}

	void Awake()
	{
		// The flag is cleared in the prefs at once, so only the very first run counts as a first
		// start.
		IsFirstStart = MafiaPlayerPrefs.GetBool(MafiaPlayerPrefs.FirstStart, true);
		MafiaPlayerPrefs.SetBool(MafiaPlayerPrefs.FirstStart, false);

		// The screen size of the first run is kept, because a lower resolution setting shrinks
		// Screen.width and Screen.height afterwards.
		OriginalScreenSize = MafiaPlayerPrefs.GetVector2(MafiaPlayerPrefs.Original_Screen_Size, Vector2.zero);
		if (OriginalScreenSize == Vector2.zero)
		{
			OriginalScreenSize = new Vector2(Screen.width, Screen.height);
			MafiaPlayerPrefs.SetVector2(MafiaPlayerPrefs.Original_Screen_Size, OriginalScreenSize);
		}
	}

	#region Setting
	/// <summary>
	/// Applies the saved language, or the device's when none was chosen; a language change is
	/// saved and takes effect through the restart that leads back here.
	/// </summary>
	public void UpdateSetting()
	{
		mfLocaleInfo.InitLocaleData();

		int savedLanguage = MafiaPlayerPrefs.GetInt(MafiaPlayerPrefs.LocalLanguage, -1);
		if (savedLanguage > (int)LOCAL_MAFIA_LANGUAGE.None && savedLanguage < (int)LOCAL_MAFIA_LANGUAGE.COUNT)
		{
			language = (LOCAL_MAFIA_LANGUAGE)savedLanguage;
		}
		else
		{
			// The device locale may not be known yet (LoadLocalData checks it later); the lookup
			// then falls back to its default entry.
			var locale = Singleton<NativeManager>.Instance.nativeController.NativeLocale;
			language = mfLocaleInfo.GetContryData(locale != null ? locale.LanguageCode : null).mafiaLanguageCode;
		}

		Localization.language = language.ToString();
	}

	public void SetMultiTouch(bool multiTouch)
	{
		popupManager.SetMultiTouch(multiTouch);
	}

	public void ActivateSystemAsset(bool active)
	{
		if (systemAssets == null)
			return;

		for (int i = 0; i < systemAssets.Length; ++i)
		{
			if (systemAssets[i] != null)
			{
				systemAssets[i].SetActive(active);
			}
		}
	}
	#endregion

	#region Popup
	public void ShowLoadingIndicator(bool show = true, string msg = null)
	{
		LoadingIndicator indicator = popupManager.loadingIndicator;
		if (indicator == null)
			return;

		indicator.gameObject.SetActive(show);
		if (show)
		{
			indicator.UpdateMsg(msg);
		}
	}

	public bool IsOpenedPopup(string popupName)
	{
		return popupManager.IsOpenedPopup(popupName);
	}

	public void ShowCommonMessage(string key, Action onOK)
	{
		PopupManager.InfoOK(key, onOK);
	}

	/// <summary>
	/// The request failed at the network level after all its attempts.
	/// </summary>
	public void ShowWaitForServer(string error)
	{
		PopupManager.InfoOK_Text(Localization.Format("Info_Msg_UnstableServer", error));
	}

	public void ShowWaitForServer(Action onOK)
	{
		PopupManager.InfoOK(DefsString.Info_Msg_WaitForServer, onOK);
	}

	/// <summary>
	/// The server's error type picks how its message is shown. None leaves the error to the
	/// request's own handler.
	/// </summary>
	public void ShowWASErrorMessage(string message, WASClient.ErrorType errorType)
	{
		switch (errorType)
		{
			case WASClient.ErrorType.Only_Popup:
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, message));
				break;
			case WASClient.ErrorType.Only_Notification:
				SimpleInfoPopup.ShowSimpleInfo(message, SimpleInfoPopupData.SimpleInfoType.Warning);
				break;
			case WASClient.ErrorType.Popup_Restart:
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, message, RestartGame, null));
				break;
			case WASClient.ErrorType.Popup_Quit:
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, message, QuitGame, null));
				break;
			default:
				MafiaDebug.Debug.Log("[WAS]", string.Format("WAS error ({0}) : {1}", errorType, message));
				break;
		}
	}

	/// <summary>
	/// The UDW service could not be reached; the start is tried again from the beginning.
	/// </summary>
	public void ShowCannotConnectServer()
	{
		PopupManager.InfoOK("Info_Msg_CannotConnectServer", RestartGame);
	}

	/// <summary>
	/// The chat server keeps trying to connect after this, so it is only a notice.
	/// </summary>
	public void ShowFaiedToConnectToChatServer()
	{
		PopupManager.MessageNotification(Localization.Get("Info_Msg_FailedToConnectChatServer"));
	}

	/// <summary>
	/// The account logged in somewhere else; this client stops.
	/// </summary>
	public void ShowAlreadyLogin()
	{
		PopupManager.InfoOK("Info_Msg_AlreadyLogin", QuitGame);
	}

	/// <summary>
	/// The battle server dropped this client.
	/// </summary>
	public void ShowLowNetworkSignal()
	{
		PopupManager.MessageNotification(Localization.Get(DefsString.LEAVE_BATTLE_ME));
	}

	/// <summary>
	/// onClose runs when the community page closes, through RadioStation.OnClosekNaverHome, and
	/// removes itself there. The cafe SDK opens no page in this build, so the page closes at once.
	/// </summary>
	public void ShowNaverCafe(RadioStation.DefaultVoid onClose)
	{
		RadioStation.OnClosekNaverHome += onClose;
		MafiaDebug.Debug.Log("[Platform]", "ShowNaverCafe : no community page to open");
		RadioStation.CloseNaverHome();
	}
	#endregion

	#region Scene
	public void LoadNoticeBoard(GAME_ZONE_TYPE zone)
	{
		Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_NOTICEBOARD, zone.ToString());
	}

	/// <summary>
	/// Loads the player's agit with the lobby and enters zone once it is up.
	/// </summary>
	public void LoadAgitScenes(GAME_ZONE_TYPE zone)
	{
		state = State.eLobby;
		ShowLoadingIndicator(false);
		Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_AGIT, Singleton<LocalUserData>.Instance.Agit, zone);
	}

	public void LoadStoryScenes()
	{
		state = State.eLobby;
		ShowLoadingIndicator(false);
		Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_STORY, Singleton<LocalUserData>.Instance.Agit);
	}

	public void LoadLoginScene()
	{
		state = State.eNone;
		userDataReceived = false;
		Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_LOGIN, "Login");
	}
	#endregion

	#region Server
	/// <summary>
	/// Asks the web API for the chat (family) server's address and connects to it.
	/// </summary>
	public void GetFamilyServerInfo()
	{
		WAS_GET_FAMILY_SERVER_INFO packet = new WAS_GET_FAMILY_SERVER_INFO();
		packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			Singleton<MAFIA.Chat.ChatManager>.Instance.Init();
		};
		packet.Send(false);
	}

	/// <summary>
	/// Asks the web API for the matching server's address; the net controller of the opened
	/// battle goes on from WASServerReceiver's match reply. A tutorial battle asks with the
	/// playing tutorial's id.
	/// </summary>
	public void ReqDuel(bool loadingIndicator = false)
	{
		state = State.eMatching;

		WASPacketBase packet;
		if (Singleton<TutorialManager>.Instance.isPlaying)
		{
			packet = new WAS_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO();
		}
		else
		{
			packet = new WAS_GET_MATCH_SERVER_INFO();
		}
		packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			WASServerReceiver.WASMatchReply();
		};
		packet.Send(loadingIndicator);
	}

	/// <summary>
	/// Like ReqDuel for the table battle; the reply also carries the map to play.
	/// </summary>
	public void ReqTableBattle()
	{
		state = State.eMatching;

		WAS_GET_TABLE_BATTLE_MATCH_SERVER_INFO packet = new WAS_GET_TABLE_BATTLE_MATCH_SERVER_INFO();
		packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			WASServerReceiver.WASMatchReply();
		};
		packet.Send(false);
	}

	public void DisconnectMatchingServer()
	{
		Singleton<MatchingServerClient>.Instance.Disconnect();

		if (state == State.eMatching)
		{
			state = State.eLobby;
		}
	}

	/// <summary>
	/// Ends the match or battle session: both the matching and the battle server connection are
	/// closed.
	/// </summary>
	public void ShutDown()
	{
		DisconnectMatchingServer();
		Singleton<BattleServerClient>.Instance.Disconnect();
	}
	#endregion

	#region Battle
	/// <summary>
	/// The battle server has placed everyone; the battle scene of mapInfo is loaded behind the
	/// loading page.
	/// </summary>
	public void StartLoading(int start_point, MasterData.MasterMapInfo mapInfo)
	{
		startPoint = start_point;
		state = Singleton<TutorialManager>.Instance.isPlaying ? State.eTutorialBattle : State.eBattle;

		RadioStation.StartBattleLoading();
		Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_BATTLE, mapInfo.SceneName);
	}

	public void BattleStart()
	{
		RadioStation.DuelStart();
	}

	public void BattleEnd(object battleEndInfo)
	{
		RadioStation.DuelEnd(battleEndInfo);
	}

	/// <summary>
	/// Leaving the battle: the battle server connection is closed.
	/// </summary>
	public void OnQuitDuel()
	{
		Singleton<BattleServerClient>.Instance.Disconnect();
	}
	#endregion

	#region Restart / Quit
	/// <summary>
	/// Starts the game over from the bootstrap scene with every manager rebuilt.
	/// </summary>
	public void RestartGame()
	{
		simpleRestart = false;
		userDataReceived = false;
		_Restart();
	}

	/// <summary>
	/// Goes back to the title keeping the loaded data; the login then skips straight to the game
	/// start.
	/// </summary>
	public void RestartSimple()
	{
		simpleRestart = true;
		_Restart();
	}

	void _Restart()
	{
		ShowLoadingIndicator(false);
		lockAndroidBackButton = false;
		state = State.eNone;
		mainTitleState = MailTiltleState.None;

		SceneManager.LoadScene(RestartSceneName);
	}

	public void QuitGame()
	{
		Application.Quit();
	}
	#endregion
}
