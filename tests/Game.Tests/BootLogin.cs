/*
 * Drives the login flow end to end against a local WasServer. Each test builds the boot world with
 * BootWorld.Begin, and may switch to the debug test account through TestAccount. It queues canned
 * replies per WAS API, calls the controller's StartLogin, and pumps frames with Game.RunUntil
 * until a scene or popup appears. Assertions then read the requests the server recorded, the saved
 * player prefs and the LocalUserData and CEO singletons. These singletons and prefs are shared
 * state, so each test sets them before StartLogin. The WasServer sits in a using block so it is
 * disposed when the test ends.
 */
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Login and account creation through the Login graph's actions.</summary>
	public class BootLogin
	{
		/// <summary>
		/// Shared setup for tests that log in with the debug test account. Begin runs first, then
		/// CEO's debug mode and test-login option are switched on and the master table is emptied,
		/// so the flags hold for the graphs that Begin returned.
		/// </summary>
		internal static BootWorld.Graphs TestAccount()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			Singleton<CEO>.Instance.debugMode = true;
			Singleton<CEO>.Instance.debugOption_TestLogin = true;
			Game.EmptyMasterTable();
			return graphs;
		}

		[Fact]
		public void TestAccountLogsInAndTheGameGoesToTheNoticeBoard()
		{
			BootWorld.Graphs graphs = TestAccount();
			using (WasServer server = new WasServer())
			{
				// The LoggedIn reply is queued before StartLogin so that the first LOGIN request
				// is answered.
				server.Reply(WASPacket.WASAPI.LOGIN, BootWorld.LoggedIn);
				graphs.controller.StartLogin();
				// RunUntil pumps frames until the predicate holds; reaching NoticeBoard means
				// login and its follow-up calls have finished.
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				// With the test-login option the LOGIN request carries PLATFORM_TEST as
				// platform_type. The canned reply supplies account 77, the nickname and the two
				// interlocked platforms checked next.
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_TEST, (int)server.RequestsOf(WASPacket.WASAPI.LOGIN)[0]["platform_type"]);
				Assert.Equal(77ul, Singleton<LocalUserData>.Instance.account_idx);
				Assert.Equal("kim", Singleton<LocalUserData>.Instance.user_nickname);
				Assert.Equal(new[] { WAS_PLATFORM_TYPE.PLATFORM_GUEST, WAS_PLATFORM_TYPE.PLATFORM_TEST }, Singleton<LocalUserData>.Instance.interlockPlatform);
				Assert.True(Singleton<CEO>.Instance.userDataReceived);
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_TEST, MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"));
				// Exactly one GET_FAMILY_SERVER_INFO follows the login, and the Login object is
				// hidden once the flow moves on.
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_FAMILY_SERVER_INFO));
				Assert.False(graphs.controller.Login.gameObject.activeSelf);
			}
		}

		[Fact]
		public void ReturningGuestLogsInAgainWithItsSavedPlatformId()
		{
			// TestAccount is not used here, so the saved lastLoggedinPlatform and platformID in
			// prefs decide which platform and id are sent.
			BootWorld.Graphs graphs = BootWorld.Begin();
			Game.EmptyMasterTable();
			MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)WAS_PLATFORM_TYPE.PLATFORM_GUEST);
			MafiaPlayerPrefs.SetString("platformID", "g-1");
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.LOGIN, BootWorld.LoggedIn);
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				// The saved guest id is sent as platform_id together with the guest platform type.
				LitJson.JsonData login = server.RequestsOf(WASPacket.WASAPI.LOGIN)[0];
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GUEST, (int)login["platform_type"]);
				Assert.Equal("g-1", (string)login["platform_id"]);
			}
		}

		[Theory]
		[InlineData(WAS_PLATFORM_TYPE.PLATFORM_GUEST)]
		[InlineData(WAS_PLATFORM_TYPE.PLATFORM_TEST)]
		public void TheSavedPlatformIdIsLoadedWhenTheLoginReportsSuccess(WAS_PLATFORM_TYPE type)
		{
			// Reset alone is enough because ManualLoginPlatform is called directly, with no boot
			// graphs. The callback reads the current platform id, which shows the saved id is
			// already loaded when success is reported, for both the guest and the test type.
			Game.Reset();
			MafiaPlayerPrefs.SetString("platformID", "g-1");
			string seen = null;
			Singleton<PlatformManager>.Instance.ManualLoginPlatform(type, ok => seen = Singleton<PlatformManager>.Instance.GetNowPlatform.platform_id);

			Assert.Equal("g-1", seen);
		}

		[Fact]
		public void SimpleRestartStartsTheGameWithoutLoggingInAgain()
		{
			BootWorld.Graphs graphs = TestAccount();
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.LOGIN, BootWorld.LoggedIn);
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				// RestartSimple returns to the restart scene. The second StartLogin must reach
				// NoticeBoard again while LOGIN stays at one request.
				Singleton<CEO>.Instance.RestartSimple();
				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.LOGIN));
				// Family server info is fetched again on the second pass, which makes two
				// requests. RunUntil waits because that request may come some frames after the
				// scene change.
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.GET_FAMILY_SERVER_INFO).Count == 2);
			}
		}

		[Fact]
		public void UnknownAccountIsCreatedAndItsPlatformIdKept()
		{
			BootWorld.Graphs graphs = TestAccount();
			using (WasServer server = new WasServer())
			{
				// A LOGIN error with errno 1 leads to CREATE_ACCOUNT_AUTO. That reply's
				// platform_id and account_idx end up in prefs as platformID and UserID.
				server.Reply(WASPacket.WASAPI.LOGIN, "{\"error\":{\"errno\":1,\"type\":0,\"errmessage\":\"\"}}");
				server.Reply(WASPacket.WASAPI.CREATE_ACCOUNT_AUTO, "{\"platform_id\":\"p-9\",\"user\":{\"account_idx\":78}}");
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_TEST, (int)server.RequestsOf(WASPacket.WASAPI.CREATE_ACCOUNT_AUTO)[0]["platform_type"]);
				Assert.Equal("p-9", MafiaPlayerPrefs.GetString("platformID", null));
				Assert.Equal(78ul, MafiaPlayerPrefs.GetULong("UserID", 0));
				Assert.True(Singleton<CEO>.Instance.userDataReceived);
			}
		}

		[Fact]
		public void SignedOutPlayerIsOfferedThreeReloginsAndThenTheGameCloses()
		{
			// There is no test account and no saved platform, so the platform sign-in fails before
			// any request reaches the server.
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (WasServer server = new WasServer())
			{
				graphs.controller.StartLogin();

				// Confirms info popups until the engine asks to quit. The first four shown must be
				// three relogin offers and then the end-game notice.
				while (!Engine.QuitRequested)
					BootWorld.PressInfoOK();

				const string relogin = "Popup_Info_Relogin_Platform";
				Assert.Equal(new[] { relogin, relogin, relogin, "Popup_Info_EndGame_Platform" }, BootWorld.InfoShown.GetRange(0, 4));
				Assert.Empty(server.Requests);
			}
		}

		[Fact]
		public void ManualLoginAsGuestLogsInWithTheGuestPlatform()
		{
			BootWorld.Graphs graphs = TestAccount();
			// With autoLogin off the manual login popup opens. Waiting for its
			// successLoginCallback makes sure the popup is ready before a button is pressed.
			MafiaPlayerPrefs.SetBool("autoLogin", false);
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.LOGIN, BootWorld.LoggedIn);
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.Opened<ManualLoginPopup>() != null && BootWorld.Opened<ManualLoginPopup>().successLoginCallback != null);

				BootWorld.Opened<ManualLoginPopup>().LoginGuest();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GUEST, (int)server.RequestsOf(WASPacket.WASAPI.LOGIN)[0]["platform_type"]);
				// Choosing guest is saved as the last platform and turns autoLogin back on.
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GUEST, MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"));
				Assert.True(MafiaPlayerPrefs.GetBool("autoLogin", false));
			}
		}

		[Fact]
		public void ManualGameCenterLoginSignedOutEndsInTheReloginNotice()
		{
			BootWorld.Graphs graphs = TestAccount();
			MafiaPlayerPrefs.SetBool("autoLogin", false);
			using (WasServer server = new WasServer())
			{
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.Opened<ManualLoginPopup>() != null && BootWorld.Opened<ManualLoginPopup>().successLoginCallback != null);

				// The signed-out platform login ends in the relogin notice without sending any
				// request.
				BootWorld.Opened<ManualLoginPopup>().LoginGameCenter();

				Assert.Equal("Popup_Info_Relogin_Platform", BootWorld.PressInfoOK());
				Assert.Empty(server.Requests);
			}
		}

		[Theory]
		[InlineData(WASClient.ErrorType.Only_Popup, "relogin")]
		[InlineData(WASClient.ErrorType.Only_Notification, "notice")]
		[InlineData(WASClient.ErrorType.Popup_Restart, "restart")]
		[InlineData(WASClient.ErrorType.Popup_Quit, "quit")]
		public void LoginRefusedByTheServerGoesWhereItsErrorTypeSays(WASClient.ErrorType type, string outcome)
		{
			BootWorld.Graphs graphs = TestAccount();
			using (WasServer server = new WasServer())
			{
				// The error's type field carries the ErrorType under test, and the errmessage text
				// is what the first info popup shows.
				server.Reply(WASPacket.WASAPI.LOGIN, "{\"error\":{\"errno\":900,\"type\":" + (int)type + ",\"errmessage\":\"maintenance\"}}");
				graphs.controller.StartLogin();

				// Only_Notification opens a SimpleInfoPopup that needs no confirming, so the test
				// only waits for it. Every other type shows the message in an info popup first.
				if (outcome == "notice")
					Game.RunUntil(() => BootWorld.Opened<SimpleInfoPopup>() != null);
				else
					Assert.Equal("maintenance", BootWorld.PressInfoOK());

				// Only_Popup and Only_Notification both lead on to the relogin notice,
				// Popup_Restart goes to the restart scene, and only Popup_Quit requests quit. User
				// data is not received in any of the four cases.
				if (outcome == "relogin" || outcome == "notice")
					Assert.Equal("Popup_Info_Relogin_Platform", BootWorld.PressInfoOK());
				if (outcome == "restart")
					Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Equal(outcome == "quit", Engine.QuitRequested);
				Assert.False(Singleton<CEO>.Instance.userDataReceived);
			}
		}

		[Fact]
		public void LoginLostOnTheNetworkIsSentAgainFromItsPopup()
		{
			BootWorld.Graphs graphs = TestAccount();
			using (WasServer server = new WasServer())
			using (BootCdn nothing = new BootCdn())
			{
				server.Reply(WASPacket.WASAPI.LOGIN, BootWorld.LoggedIn);
				// The server URL points at a BootCdn with nothing served, so the first LOGIN gets
				// no answer. Hits on the empty path counts that single attempt.
				Singleton<BuildManager>.Instance.serverURL = nothing.Address;
				graphs.controller.StartLogin();
				Game.RunUntil(() => BootWorld.InfoText() != null);

				Assert.Equal(1, nothing.Hits(""));
				Assert.EndsWith("Local_system_reLogin", BootWorld.InfoText());
				// The real address is restored before OK is pressed, so the resent login reaches
				// the WasServer, which records one LOGIN.
				Singleton<BuildManager>.Instance.serverURL = server.Address;
				BootWorld.PressInfoOK();
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.LOGIN));
			}
		}
	}
}
