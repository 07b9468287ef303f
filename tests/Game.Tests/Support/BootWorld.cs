using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
	/// <summary>
	/// What the Bootstrap scene and the editor assets give the start of the game, built in code: the
	/// popup layer with the start's popups built as their prefabs, the platform controller with its
	/// LoginPrepare, Login and MoveAccount graphs, and the contents of scenes that load empty here.
	/// </summary>
	public static class BootWorld
	{
		/// <summary>The login reply for a test account that signs in.</summary>
		public const string LoggedIn = "{\"account\":{\"user_nickname\":\"kim\"},\"user\":{\"account_idx\":77,\"user_level\":3},\"platform_type_list\":[1,7]}";

		public static Popups Screen { get; private set; }

		/// <summary>A clean engine world on a fresh install, with what the Bootstrap scene holds and the platform graphs.</summary>
		public static Graphs Begin()
		{
			Game.Reset();
			Localization.LoadCSV(System.Text.Encoding.UTF8.GetBytes("KEY,English\nCODE_Base_Color,{0}\n"), true);
			Singleton<PlatformManager>.Instance.nativeManager = Singleton<NativeManager>.Instance;
			ManualLoginPopup login = Prefab.Make<ManualLoginPopup>();
			Prefab.Choices(login.platformLoginButtons, 3);
			Screen = new Popups(Prefab.InfoPopup(), Prefab.Make<InfoPopup_YesNo>(), Prefab.Make<MAFIA.MainTitlePopup>(), Prefab.Make<GameStartWaitPopup>(), login,
				Prefab.Make<LobbyMenuPopup>(), Prefab.Make<MoneyBarPopup>(), Prefab.Make<SimpleInfoPopup>(), Prefab.Make<DownloadPopup>(), Prefab.Make<MessageNotificationPopup>());
			Graphs graphs = Platform();
			Game.Frames(1);
			return graphs;
		}

		/// <summary>What the tutorial manager finds when it starts: the scene's UI camera and the tutorial flows bundle's data.</summary>
		public static void TutorialAssets()
		{
			GameObject camera = new GameObject("UICamera");
			UnityEngine.Object.DontDestroyOnLoad(camera);
			camera.AddComponent<UICamera>();
			GameObject data = new GameObject("TutorialAssetData");
			data.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(data);
			data.AddComponent<TutorialAssetData>().TriggerList = new List<TutorialTriggerData>();
			Singleton<AssetPool>.Instance.AddLoadedAsset(new LoadedAssetKey("tutorial__tutorialflows__00global", "TutorialAssetData"), data, LoadedAssetType.Tutorial);
		}

		/// <summary>The tables the login's master data load reads, with one hideout row.</summary>
		public static byte[] MasterTables()
		{
			return BootCdn.MasterData("Agit", "ID,UnlockLeague,AgitSceneName\n1,0,Agit1\n", "Shop_Package", "ID,Order\n", "Shop_Product_Android", "ID\n");
		}

		/// <summary>The popup of that type on top, opening or open, or null.</summary>
		public static T Opened<T>() where T : PopupBase
		{
			return Screen.Shown<T>();
		}

		/// <summary>The message of every InfoPopup asked for since the world was built, in order.</summary>
		public static List<string> InfoShown
		{
			get { return Screen.Requested.FindAll(d => d.id == "InfoPopup").ConvertAll(d => ((InfoPopupData)d.data).infoText); }
		}

		/// <summary>The message of the open InfoPopup on top, or null when none is up.</summary>
		public static string InfoText()
		{
			InfoPopup popup = Opened<InfoPopup>();
			return popup != null && popup.Opened ? popup.infoTextLabel.text : null;
		}

		/// <summary>Waits for an InfoPopup and presses its OK button.</summary>
		public static string PressInfoOK()
		{
			Game.RunUntil(() => InfoText() != null);
			InfoPopup popup = Opened<InfoPopup>();
			string text = InfoText();
			popup.OnButton1Click();
			Game.RunUntil(() => !popup.IsClosing);
			return text;
		}

		/// <summary>Runs build once each time a scene of that name becomes the active one, as its saved contents would.</summary>
		public static void SceneHolds(string sceneName, Action build)
		{
			GameObject go = new GameObject("SceneContents." + sceneName);
			UnityEngine.Object.DontDestroyOnLoad(go);
			SceneContents contents = go.AddComponent<SceneContents>();
			contents.sceneName = sceneName;
			contents.build = build;
		}

		public sealed class SceneContents : MonoBehaviour
		{
			public string sceneName;
			public Action build;
			GameObject _built;

			void Update()
			{
				if (ActiveScene == sceneName && _built == null)
				{
					_built = new GameObject("Built." + sceneName);
					build();
				}
			}
		}

		public static string ActiveScene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		#region PlayMaker graphs

		public sealed class Graphs
		{
			public PlatformController controller;
			public FsmGameObject loginPlatform = new FsmGameObject { Name = "loingPlatform" };
		}

		/// <summary>
		/// The platform controller as the Bootstrap scene holds it, with its three graphs. Login and
		/// MoveAccount wait in an idle state for their entry events; LoginPrepare starts at Init when
		/// it is switched on.
		/// </summary>
		public static Graphs Platform()
		{
			Graphs graphs = new Graphs();
			GameObject holder = new GameObject("PlatformController");
			UnityEngine.Object.DontDestroyOnLoad(holder);

			PlayMakerFSM prepare = Fsm(holder, "LoginPrepare", false, "Init",
				State("Init", new FSM_LoginPrepare_Action_Init(), "FINISHED", "CheckPermission"),
				State("CheckPermission", new FSM_LoginPrepare_Action_CheckPermission(), "FINISHED", "LoadLocalData"),
				State("LoadLocalData", new FSM_LoginPrepare_Action_LoadLocalData(), "FINISHED", "CheckUDW"),
				State("CheckUDW", new FSM_LoginPrepare_Action_CheckUDW(), "FINISHED", "LoadWASData"),
				State("LoadWASData", new FSM_LoginPrepare_Action_LoadWASData(), "FINISHED", "LoadAssetBundle"),
				State("LoadAssetBundle", new FSM_LoginPrepare_Action_LoadAssetBundle(), "FINISHED", "CheckTerm"),
				State("CheckTerm", new FSM_LoginPrepare_Action_CheckTerm(), "FINISHED", "CallLoginStep"),
				State("CallLoginStep", new FSM_LoginPrepare_Action_CallLoginStep()));

			FsmGameObject platform = graphs.loginPlatform;
			PlayMakerFSM login = Fsm(holder, "Login", true, "Idle",
				State("Idle", null),
				State("CheckLoginType", new FSM_Login_Action_CheckLoginType(), "AUTO_LOGIN", "AutoLogin", "MANUAL_LOGIN", "ManualLogin"),
				State("AutoLogin", new FSM_Login_Action_AutoLogin { loingPlatform = platform },
					"FINISHED", "WASLogin", "FAIL", "OpenReloginPopup", "FAIL_GAMECENTER", "ForceLogin"),
				State("ManualLogin", new FSM_Login_Action_ManualLogin { loingPlatform = platform }, "FINISHED", "WASLogin", "FAIL", "OpenReloginPopup"),
				State("ForceLogin", new FSM_Login_Action_ForceLogin { loginPlatformType = WAS_PLATFORM_TYPE.PLATFORM_GUEST },
					"FINISHED", "WASLogin", "FAIL", "OpenReloginPopup"),
				State("OpenReloginPopup", new FSM_Login_Action_OpenReloginPopup(), "FINISHED", "CheckLoginType"),
				State("WASLogin", new FSM_Login_Action_WASLogin { loingPlatform = platform },
					"FINISHED", "StartGame", "NEED_ACCOUNT", "CreateAccount", "FAIL", "OpenReloginPopup",
					"ACCOUNT_WITHDRAWAL_PERIOD", "CancleWithdrawal", "ACCOUNT_RESTRICTON_SLEEP", "CancleSleep",
					"ACCOUNT_RESTRICTION_UNLIMIT", "Restart", "ACCOUNT_RESTRICTION_PERIOD", "Restart",
					"CANNOT_CREATE_FB_ACCOUNT", "ManualLogin", "NEED_GAMECENTER_ACCOUNT", "ForceLogin"),
				State("CreateAccount", new FSM_Login_Action_CreateAccount { loingPlatform = platform }, "FINISHED", "StartGame", "FAIL", "OpenReloginPopup"),
				State("CancleWithdrawal", new FSM_Login_Action_CancleWithdrawal(), "CANCLE_WITHDRAWAL", "WASLogin", "CANCLE", "Restart"),
				State("CancleSleep", new FSM_Login_Action_CancleSleep(), "CANCLE_SLEEP", "WASLogin", "CANCLE", "Restart"),
				State("Restart", new FSM_Login_Action_Restart()),
				State("StartGame", new FSM_Login_Action_StartGame { loginPlatform = platform }));
			login.Fsm.GlobalTransitions = new[] { Go("START_LOGIN", "CheckLoginType"), Go("START_GAME", "StartGame") };

			PlayMakerFSM move = Fsm(holder, "MoveAccount", true, "Idle",
				State("Idle", null),
				State("MoveGoogle", new FSM_MoveAccount_Action_MoveGoogle(), "EMPTY_TARGET_ACCOUNT", "MappingToTargetAccount",
					"EXIST_TARGET_ACCOUNT", "LoadFromTargetAccount", "FAIL", "MoveFail"),
				State("MoveFaceBook", new FSM_MoveAccount_Action_MoveFaceBook(), "EMPTY_TARGET_ACCOUNT", "MappingToTargetAccount",
					"EXIST_TARGET_ACCOUNT", "LoadFromTargetAccount", "FAIL", "MoveFail"),
				State("MoveGameCenter", new FSM_MoveAccount_Action_MoveGameCenter(), "EMPTY_TARGET_ACCOUNT", "MappingToTargetAccount",
					"EXIST_TARGET_ACCOUNT", "LoadFromTargetAccount", "FAIL", "MoveFail"),
				State("MappingToTargetAccount", new FSM_MoveAccount_Action_MappingToTargetAccount(), "FINISHED", "ContinueGame", "FAIL", "MoveFail"),
				State("ContinueGame", new FSM_MoveAccount_Action_ContinueGame()),
				State("LoadFromTargetAccount", new FSM_MoveAccount_Action_LoadFromTargetAccount(), "FINISHED", "ConfirmLoadAccount", "FAIL", "MoveFail"),
				State("ConfirmLoadAccount", new FSM_MoveAccount_Action_ConfirmLoadAccount(), "FINISHED", "RestartGame"),
				State("RestartGame", new FSM_MoveAccount_Action_RestartGame()),
				State("MoveFail", new FSM_MoveAccount_Action_MoveFail()));
			move.Fsm.GlobalTransitions = new[]
			{
				Go("MOVE_GOOGLE", "MoveGoogle"), Go("MOVE_FACEBOOK", "MoveFaceBook"), Go("MOVE_GAMECENTER", "MoveGameCenter")
			};
			move.Fsm.Variables.StringVariables = new[]
			{
				new FsmString { Name = "TargetPlatform" }, new FsmString { Name = "TargetAccountLv" }, new FsmString { Name = "TargetAccountNickName" }
			};

			graphs.controller = holder.AddComponent<PlatformController>();
			graphs.controller.LoginPrepare = prepare;
			graphs.controller.Login = login;
			graphs.controller.MoveAccount = move;
			return graphs;
		}

		static PlayMakerFSM Fsm(GameObject holder, string name, bool active, string start, params FsmState[] states)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = holder.transform;
			go.SetActive(active);
			PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
			fsm.Fsm.States = states;
			fsm.Fsm.StartState = start;
			return fsm;
		}

		static FsmState State(string name, FsmStateAction action, params string[] transitions)
		{
			FsmTransition[] list = new FsmTransition[transitions.Length / 2];
			for (int i = 0; i < list.Length; i++)
				list[i] = Go(transitions[2 * i], transitions[2 * i + 1]);
			return new FsmState
			{
				Name = name,
				Actions = action != null ? new[] { action } : new FsmStateAction[0],
				Transitions = list
			};
		}

		static FsmTransition Go(string fsmEvent, string toState)
		{
			return new FsmTransition { FsmEvent = new FsmEvent(fsmEvent), ToState = toState };
		}

		#endregion
	}
}
