/*
 * GuestPlaying starts the boot world signed in as a guest, with guest stored both as the last
 * platform and as the only linked platform. Each test drives the MoveAccount graph or the store's
 * guest warning, then checks the linked platforms, the remembered last platform and the web API
 * requests. Failing paths must leave the guest state as it was and send nothing; the successful
 * ones end on the restart scene.
 */
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Link or move the account to another platform, through the MoveAccount graph's actions.
	/// Sign-in stays signed out unless a test lets it through (Game Center); for the other
	/// targets the steps after the target's account check are entered as the graph would after a
	/// CHECK_PLATFORM reply.
	/// </summary>
	public class BootMoveAccount
	{
		static BootWorld.Graphs GuestPlaying()
		{
			BootWorld.Graphs graphs = BootWorld.Begin();
			Singleton<PlatformManager>.Instance.LoginPlatform(WAS_PLATFORM_TYPE.PLATFORM_GUEST, null);
			MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)WAS_PLATFORM_TYPE.PLATFORM_GUEST);
			Singleton<LocalUserData>.Instance.interlockPlatform = new[] { WAS_PLATFORM_TYPE.PLATFORM_GUEST };
			return graphs;
		}

		[Theory]
		[InlineData("MOVE_GOOGLE")]
		[InlineData("MOVE_FACEBOOK")]
		[InlineData("MOVE_GAMECENTER")]
		public void MoveToAPlatformThatCannotSignInEndsWithAFailNotice(string move)
		{
			BootWorld.Graphs graphs = GuestPlaying();
			using (WasServer server = new WasServer())
			{
				graphs.controller.StartMoveAccount();
				// No sign-in succeeds here, so every move event must end on the login-fail notice,
				// with the graph deactivated and no request sent.
				graphs.controller.MoveAccount.Fsm.Event(move);

				Assert.Equal("Popup_info_InterLock_Platform_Login_Fail", BootWorld.PressInfoOK());
				Assert.False(graphs.controller.MoveAccount.gameObject.activeSelf);
				Assert.Empty(server.Requests);
				Assert.Equal(new[] { WAS_PLATFORM_TYPE.PLATFORM_GUEST }, Singleton<LocalUserData>.Instance.interlockPlatform);
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GUEST, MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"));
			}
		}

		[Fact]
		public void LinkingGameCenterFromTheGuestWarningAddsItToTheLinkedPlatforms()
		{
			GuestPlaying();
			Game.EmptyMasterTable();
			// Purchasing is initialised so that buying from a guest account brings up the guest
			// warning, which the test waits for before pressing yes.
			Singleton<StoreManager>.Instance.InitializePurchasing();
			BootWorld.Screen.Popup<GuestAccountWarningPopup>();
			using (WasServer server = new WasServer())
			{
				// The next sign-in succeeds as G:42. The verify message is then sent to the move
				// target directly, and its signature must reach the migration request as
				// ios_auth2.
				Social.LetNextSignInSucceedForTest("G:42");
				Singleton<StoreManager>.Instance.BuyProduct("package_21", "com.game.package21", 7, null);
				Game.RunUntil(() => BootWorld.Opened<GuestAccountWarningPopup>() != null);
				BootWorld.Opened<GuestAccountWarningPopup>().OnYesButton();
				Singleton<PlatformManager>.Instance.GetMoveTargetPlatform.SendMessage("IOSGameCenterVerifySuccess",
					"{\"PlayerID\":\"G:42\",\"PublicKeyUrl\":\"https://key\",\"Signature\":\"sig\",\"Salt\":\"salt\",\"Timestamp\":\"1\",\"BundleID\":\"bundle\"}");

				Assert.Equal("Popup_info_Complete_InterLock", BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);

				Assert.Equal("G:42", (string)server.RequestsOf(WASPacket.WASAPI.CHECK_PLATFORM)[0]["platform_id"]);
				LitJson.JsonData migration = server.RequestsOf(WASPacket.WASAPI.MIGRATION_PLATFORM)[0];
				Assert.Equal("G:42", (string)migration["new_platform_id"]);
				Assert.Equal("sig", (string)migration["ios_auth2"]);
				Assert.Equal(new[] { WAS_PLATFORM_TYPE.PLATFORM_GUEST, WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER }, Singleton<LocalUserData>.Instance.interlockPlatform);
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER, MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"));
			}
		}

		[Fact]
		public void LinkingGoogleWithoutAnAuthCodeSendsNoMigration()
		{
			BootWorld.Graphs graphs = GuestPlaying();
			using (WasServer server = new WasServer())
			{
				// A Google target is created and the graph is entered directly at
				// MappingToTargetAccount. No migration may go out, the graph must close, and guest
				// stays the only linked platform.
				Singleton<PlatformManager>.Instance.CreateTempPlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
				graphs.controller.StartMoveAccount();
				graphs.controller.MoveAccount.SetState("MappingToTargetAccount");
				Game.Frames(2);

				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.MIGRATION_PLATFORM));
				Assert.False(graphs.controller.MoveAccount.gameObject.activeSelf);
				Assert.Equal(new[] { WAS_PLATFORM_TYPE.PLATFORM_GUEST }, Singleton<LocalUserData>.Instance.interlockPlatform);
			}
		}

		[Fact]
		public void LoadingTheTargetsExistingAccountSwitchesTheLoginAndRestarts()
		{
			BootWorld.Graphs graphs = GuestPlaying();
			Singleton<PlatformManager>.Instance.CreateTempPlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
			graphs.controller.StartMoveAccount();
			// LoadFromTargetAccount shows two notices in turn before the restart; afterwards
			// Google is the remembered platform and auto-login is on.
			graphs.controller.MoveAccount.SetState("LoadFromTargetAccount");

			Assert.Equal("Popup_Info_Interlock_Already_Exist_Acctout", BootWorld.PressInfoOK());
			Assert.Equal("Popup_Info_Interlock_Complete_Acctout", BootWorld.PressInfoOK());
			Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);

			Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_GOOGLE, MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"));
			Assert.True(MafiaPlayerPrefs.GetBool("autoLogin", false));
			Assert.False(graphs.controller.MoveAccount.gameObject.activeSelf);
		}
	}
}
