/*
 * Covers boot, the title and the preparation before login, mainly where master data and asset
 * bundles are fetched from. Tests combine a WasServer answering GET_SERVER_INFO, a BootCdn that
 * serves files and counts hits per path, and sometimes a UdwServer. They then load the Bootstrap
 * scene, change to the Title zone, start the LoginPrepare graph or send GET_SERVER_INFO directly,
 * and pump frames. The ServerInfo reply's master_data_version and its cdn and was addresses decide
 * whether master data is downloaded and from where. Failure tests check the info popup text, the
 * restart scene and the LoginPrepare state the graph stopped in.
 */
using System;
using MAFIA;
using Singleton;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>Boot, title and the preparation before login; where master data comes from.</summary>
	public class BootStart
	{
		/// <summary>
		/// Builds a GET_SERVER_INFO reply from three values. version goes to
		/// global.master_data_version, and cdn and was become the master_data addresses. For
		/// example, ServerInfo(3, a, b) gives version 3 with master data at a and b as the second
		/// address.
		/// </summary>
		static string ServerInfo(uint version, string cdn, string was)
		{
			return "{\"global\":{\"master_data_version\":" + version + "},\"master_data\":{\"cdn\":\"" + cdn + "\",\"was\":\"" + was + "\"}}";
		}

		[Fact]
		public void BootstrapGoesThroughTheTitleAndPreparesTheLogin()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				// Serve returns the full address of the zip, which is used for both master data
				// addresses.
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, ServerInfo(3, tables, tables));
				BootWorld.SceneHolds("Title", () => new GameObject("TitleSceneController").AddComponent<TitleSceneController>());
				BootWorld.SceneHolds("Login", () => new GameObject("LoginSceneController").AddComponent<LoginSceneController>());

				SceneManager.LoadScene("Bootstrap");
				// One engine step lets the Bootstrap scene load before its controller is added to
				// it.
				Engine.Step();
				new GameObject("BootstrapSceneController").AddComponent<BootstrapSceneController>();
				Game.RunUntil(() => BootWorld.ActiveScene == "Title");
				// The wait popup is open while the title prepares the login.
				Assert.NotNull(BootWorld.Opened<GameStartWaitPopup>());

				Game.RunUntil(() => graphs.controller.Login.gameObject.activeSelf);
				Assert.Equal("Login", BootWorld.ActiveScene);
				Assert.NotNull(BootWorld.Opened<MainTitlePopup>());
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_SERVER_INFO));
				// The request's ts field is a Unix time in seconds. now minus ts must lie between
				// 0 and 600, so ts is at most ten minutes old and not in the future.
				Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (int)server.RequestsOf(WASPacket.WASAPI.GET_SERVER_INFO)[0]["ts"], 0, 600);
				Assert.Equal(3u, Singleton<GlobalValue>.Instance.master_data_version);
				// The downloaded tables are loaded: the agit with id 1 names its scene.
				Assert.Equal("Agit1", MasterTable.Instance.GetMasterAgit(1).AgitSceneName);
				Assert.False(graphs.controller.LoginPrepare.gameObject.activeSelf);
			}
		}

		[Fact]
		public void TheUdwAnswerGivesTheCdnAddressAndThePreparationGoesOn()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (UdwServer udw = new UdwServer())
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				// Code 0 lets preparation go on. Url becomes the WAS address and ext the CDN
				// address.
				udw.Reply("{\"Code\":\"0\",\"Url\":\"" + server.Address + "\",\"ext\":\"" + cdn.Address + "\"}");
				// The bundle list is read from AssetBundle/<platform>/versioninfo.json on the CDN.
				// An empty list means there is nothing to download, and one hit shows the ext
				// address was used.
				string list = "AssetBundle/" + Application.platform + "/versioninfo.json";
				cdn.Serve(list, System.Text.Encoding.UTF8.GetBytes("[]"));
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, ServerInfo(3, tables, tables));
				graphs.controller.StartLoginPrepare();

				Game.RunUntil(() => graphs.controller.Login.gameObject.activeSelf);
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_SERVER_INFO));
				Assert.Equal(1, cdn.Hits(list));
			}
		}

		[Fact]
		public void UdwMaintenanceShowsItsNoticeAndQuits()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (UdwServer udw = new UdwServer())
			{
				// Code 1 with a maintenance message shows the globalMsg text. After OK the game
				// quits with the graph left in CheckUDW.
				udw.Reply("{\"Code\":\"1\",\"globalMsg\":{\"maintenance\":{\"messages\":{\"ko\":\"maintenance\",\"en\":\"maintenance\"}}}}");
				graphs.controller.StartLoginPrepare();

				Assert.Equal("maintenance", BootWorld.PressInfoOK());
				// Two frames give the quit request time to be made after OK.
				Game.Frames(2);
				Assert.True(Engine.QuitRequested);
				Assert.Equal("CheckUDW", graphs.controller.LoginPrepare.ActiveStateName);
			}
		}

		[Fact]
		public void TheLiveUdwCheckSendsTheSessionOverHttps()
		{
			BootWorld.Begin();
			// With no udwURL override the service builds its live URL, which must use https and
			// carry an ssn parameter.
			Singleton<BuildManager>.Instance.udwURL = null;

			Assert.StartsWith("https://", new PelvedexUDWService().GetURL);
			Assert.Contains("ssn=", new PelvedexUDWService().GetURL);
		}

		[Fact]
		public void NewAssetBundlesAreDownloadedOnceThePlayerAgreesToTheirSize()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				Singleton<CDNManager>.Instance.cdnInfo.cdn_address = cdn.Address;
				// This is the bundle path below the CDN address, so files can be served at the
				// paths the downloader asks for.
				string bundles = Singleton<CDNManager>.Instance.GetAssetBudleDownloadURL().Substring(cdn.Address.Length);
				// The list has one bundle of 2097152 bytes, which is 2 MB. The popup shows it with
				// three decimals as [2.000 MB].
				cdn.Serve(bundles + "versioninfo.json", System.Text.Encoding.UTF8.GetBytes("[{\"name\":\"ui__logo\",\"version\":2,\"size\":2097152}]"));
				cdn.Serve(bundles + "ui__logo", new byte[] { 1, 2, 3 });
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				// The cdn object is spliced in front of the ServerInfo fields by dropping
				// ServerInfo's opening brace, so the reply also sets the CDN address.
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, "{\"cdn\":{\"cdn_address\":\"" + cdn.Address + "\"}," + ServerInfo(3, tables, tables).Substring(1));
				BootWorld.SceneHolds("Login", () => new GameObject("LoginSceneController").AddComponent<LoginSceneController>());

				Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Title);
				Game.RunUntil(() => BootWorld.Opened<DownloadPopup>() != null && BootWorld.Opened<DownloadPopup>().Opened);
				DownloadPopup download = BootWorld.Opened<DownloadPopup>();
				Assert.Equal("[2.000 MB]", download.labelDownloadSize.text);
				// Nothing is fetched until the player agrees to the size.
				Assert.Equal(0, cdn.Hits(bundles + "ui__logo"));

				download.OnDownloadOK();
				Game.RunUntil(() => download.objectTouchText.activeSelf);
				download.OnTouchScreenBtn();
				Game.RunUntil(() => graphs.controller.Login.gameObject.activeSelf);

				// The bundle's bytes are written to its local path and fetched exactly once.
				Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(AssetBundleDownloader.GetLocalPath("ui__logo")));
				Assert.Equal(1, cdn.Hits(bundles + "ui__logo"));
			}
		}

		[Fact]
		public void BundleListThatCannotBeReadAsksForARestart()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				// The reply names the CDN but no versioninfo.json is served there, so the bundle
				// list cannot be read. The graph stops in LoadAssetBundle, and a restart follows
				// the connection message.
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, "{\"cdn\":{\"cdn_address\":\"" + cdn.Address + "\"}," + ServerInfo(3, tables, tables).Substring(1));
				graphs.controller.StartLoginPrepare();

				Assert.Equal("Info_Msg_CannotConnectServer", BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Equal("LoadAssetBundle", graphs.controller.LoginPrepare.ActiveStateName);
			}
		}

		[Fact]
		public void MasterDataIsDownloadedOnlyWhenTheServerVersionChanges()
		{
			BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				uint version = 3;
				// The reply is built per request, so changing version later changes what the next
				// GET_SERVER_INFO returns.
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, request => ServerInfo(version, tables, tables));

				// Clears the agit table, sends GET_SERVER_INFO and waits for the master data end
				// callback. It checks the tables were loaded again and returns the number of
				// master.zip downloads so far.
				Func<int> load = () =>
				{
					MasterTable.Instance.master_agit = null;
					bool loaded = false;
					Singleton<MasterObject.MasterDataManager>.Instance.CallBackLoadMasterDataEnd = () => loaded = true;
					new WAS_GET_SERVER_INFO().Send(false);
					Game.RunUntil(() => loaded);
					Assert.Equal("Agit1", MasterTable.Instance.GetMasterAgit(1).AgitSceneName);
					return cdn.Hits("master.zip");
				};

				// Version 3 twice: the second load sees the same version and keeps the count at 1.
				// Version 4 forces a second download.
				Assert.Equal(1, load());
				Assert.Equal(1, load());
				version = 4;
				Assert.Equal(2, load());
			}
		}

		[Fact]
		public void MasterDataComesFromTheWasAddressWhenTheCdnFails()
		{
			BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				string tables = cdn.Serve("was.zip", BootWorld.MasterTables());
				// The CDN address points at cdn.zip, which is not served. After that single failed
				// hit the tables come from the second address, was.zip.
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, ServerInfo(3, cdn.Address + "cdn.zip", tables));
				bool loaded = false;
				Singleton<MasterObject.MasterDataManager>.Instance.CallBackLoadMasterDataEnd = () => loaded = true;

				new WAS_GET_SERVER_INFO().Send(false);
				Game.RunUntil(() => loaded);

				Assert.Equal("Agit1", MasterTable.Instance.GetMasterAgit(1).AgitSceneName);
				Assert.Equal(1, cdn.Hits("cdn.zip"));
				Assert.Equal(1, cdn.Hits("was.zip"));
			}
		}

		[Fact]
		public void MasterDataThatCannotBeUnpackedIsDownloadedAgainAtTheNextStart()
		{
			BootWorld.Begin();
			using (WasServer server = new WasServer())
			using (BootCdn cdn = new BootCdn())
			{
				// Three bytes that are not a zip archive, so unpacking fails.
				string address = cdn.Serve("broken.zip", new byte[] { 1, 2, 3 });
				string tables = cdn.Serve("master.zip", BootWorld.MasterTables());
				server.Reply(WASPacket.WASAPI.GET_SERVER_INFO, request => ServerInfo(3, address, address));
				new WAS_GET_SERVER_INFO().Send(false);
				Game.RunUntil(() => cdn.Hits("broken.zip") == 1);
				// Thirty extra frames let the failed attempt settle before the next start.
				Game.Frames(30);

				// Both addresses now point at the good zip. With the same version 3 it is still
				// downloaded once, since the earlier unpack failed.
				address = tables;
				MasterTable.Instance.master_agit = null;
				bool loaded = false;
				Singleton<MasterObject.MasterDataManager>.Instance.CallBackLoadMasterDataEnd = () => loaded = true;
				new WAS_GET_SERVER_INFO().Send(false);
				Game.RunUntil(() => loaded);

				Assert.Equal("Agit1", MasterTable.Instance.GetMasterAgit(1).AgitSceneName);
				Assert.Equal(1, cdn.Hits("master.zip"));
			}
		}

		[Fact]
		public void ServerInfoThatCannotBeReachedAsksForARestart()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			using (BootCdn nothing = new BootCdn())
			{
				// The server URL serves nothing, so GET_SERVER_INFO fails after one hit and the
				// game asks for a restart.
				Singleton<BuildManager>.Instance.serverURL = nothing.Address;
				graphs.controller.StartLoginPrepare();

				Assert.Equal("Info_Msg_CannotGetServerInfo", BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Equal(1, nothing.Hits(""));
			}
		}

		[Fact]
		public void DeviceWithoutALocaleAsksForARestart()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			// A null native locale stops preparation in LoadLocalData.
			Singleton<NativeManager>.Instance.nativeController.NativeLocale = null;
			graphs.controller.StartLoginPrepare();

			Assert.Equal("Info_Msg_Fail_locale", BootWorld.PressInfoOK());
			Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
			Assert.Equal("LoadLocalData", graphs.controller.LoginPrepare.ActiveStateName);
		}

		[Fact]
		public void TitleShowsThePreparationStepAndTheMasterDataProgress()
		{
			BootWorld.Begin();
			Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Title);
			Game.RunUntil(() => BootWorld.Opened<MainTitlePopup>() != null);
			MainTitlePopup title = BootWorld.Opened<MainTitlePopup>();

			// Setting the CEO state and progress and stepping one frame updates the title. The
			// label shows the state's key, and the progress bar is shown during LoadMasterData but
			// hidden for PlatformLogin.
			Singleton<CEO>.Instance.mainTitleState = MailTiltleState.LoadMasterData;
			Singleton<CEO>.Instance.masterDataDownloadProgress = 0.5f;
			Game.Frames(1);
			Assert.Equal("Label_MainState_LoadMasterData", title.labelState.text);
			Assert.True(title.masterDataProgress.gameObject.activeSelf);
			Assert.Equal(0.5f, title.masterDataProgress.value);

			Singleton<CEO>.Instance.mainTitleState = MailTiltleState.PlatformLogin;
			Game.Frames(1);
			Assert.Equal("Label_MainState_PlatformLogin", title.labelState.text);
			Assert.False(title.masterDataProgress.gameObject.activeSelf);
		}
	}
}
