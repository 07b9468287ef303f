/*
 * Refused builds an error reply of type 1 with the given errno. RefuseOnceThenLogIn answers the
 * first login with it and every later one with a normal login. Question waits until a yes/no popup
 * exists and has finished opening. Sleep and withdrawal must offer to lift the restriction and log
 * in again. Bans, a declined wake and a failed wake end on the restart scene after one login.
 */
using Singleton;
using Xunit;

namespace Game.Tests
{
	/// <summary>A dormant, withdrawing or banned account at login.</summary>
	public class BootRestricted
	{
		static string Refused(WAS_Result errno)
		{
			return "{\"error\":{\"errno\":" + (int)errno + ",\"type\":1,\"errmessage\":\"\"}}";
		}

		static void RefuseOnceThenLogIn(WasServer server, WAS_Result errno)
		{
			int logins = 0;
			// The post-increment compares before counting, so call 0 is refused and calls 1 onward
			// succeed.
			server.Reply(WASPacket.WASAPI.LOGIN, request => logins++ == 0 ? Refused(errno) : BootWorld.LoggedIn);
		}

		static InfoPopup_YesNo Question()
		{
			Game.RunUntil(() => BootWorld.Opened<InfoPopup_YesNo>() != null && BootWorld.Opened<InfoPopup_YesNo>().Opened);
			return BootWorld.Opened<InfoPopup_YesNo>();
		}

		[Fact]
		public void DormantAccountIsWokenAndTheLoginGoesOn()
		{
			BootWorld.Graphs graphs = BootLogin.TestAccount();
			using (WasServer server = new WasServer())
			{
				RefuseOnceThenLogIn(server, WAS_Result.WR_Ban_Sleep);
				graphs.controller.StartLogin();

				Assert.Equal("Popup_Info_Account_Sleep_Restrict", BootWorld.PressInfoOK());
				InfoPopup_YesNo question = Question();
				Assert.Equal("Info_Desc_Q_Cancle_Sleep", question.infoTextLabel.text);
				question.OnClickYes();
				Assert.Equal("Info_Desc_Cancle_Sleep", BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.RESTART_ACCOUNT));
				// Two logins: the refused one and the retry after waking.
				Assert.Equal(2, server.RequestsOf(WASPacket.WASAPI.LOGIN).Count);
				Assert.True(Singleton<CEO>.Instance.userDataReceived);
			}
		}

		[Fact]
		public void WithdrawalIsCancelledForTheLoggedInPlatformAccount()
		{
			BootWorld.Graphs graphs = BootLogin.TestAccount();
			// The cancel request must carry this platform id and the test platform type.
			MafiaPlayerPrefs.SetString("platformID", "p-5");
			using (WasServer server = new WasServer())
			{
				RefuseOnceThenLogIn(server, WAS_Result.WR_Ban_Get_Outcount2);
				graphs.controller.StartLogin();

				InfoPopup_YesNo question = Question();
				Assert.Equal("Info_Desc_Q_Cancle_Withdrawal", question.infoTextLabel.text);
				question.OnClickYes();
				Assert.Equal("Info_Desc_Cancle_Withdrawal", BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == "NoticeBoard");

				LitJson.JsonData cancel = server.RequestsOf(WASPacket.WASAPI.CANCEL_UNREG_ACCOUNT)[0];
				Assert.Equal("p-5", (string)cancel["platform_id"]);
				Assert.Equal((int)WAS_PLATFORM_TYPE.PLATFORM_TEST, (int)cancel["platform_type"]);
			}
		}

		[Theory]
		[InlineData(WAS_Result.WR_Ban_Unlimited, "Popup_Info_Account_Unlimit_Restrict")]
		[InlineData(WAS_Result.WR_Ban_Period_Semipermanent, "Popup_Info_Account_Period_Restrict")]
		public void BannedAccountIsToldAndTheGameRestarts(WAS_Result errno, string notice)
		{
			BootWorld.Graphs graphs = BootLogin.TestAccount();
			using (WasServer server = new WasServer())
			{
				// Every login is refused here, so a single LOGIN request shows there was no retry.
				server.Reply(WASPacket.WASAPI.LOGIN, Refused(errno));
				graphs.controller.StartLogin();

				Assert.Equal(notice, BootWorld.PressInfoOK());
				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.LOGIN));
				Assert.False(Singleton<CEO>.Instance.userDataReceived);
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DormantAccountLeftAsleepRestartsTheGame(bool wakeFails)
		{
			BootWorld.Graphs graphs = BootLogin.TestAccount();
			using (WasServer server = new WasServer())
			{
				RefuseOnceThenLogIn(server, WAS_Result.WR_Ban_Sleep);
				// Waking fails with errno 700. Saying yes then shows the wait-for-server notice;
				// either answer ends on the restart scene with one login.
				server.Reply(WASPacket.WASAPI.RESTART_ACCOUNT, "{\"error\":{\"errno\":700,\"type\":0}}");
				graphs.controller.StartLogin();
				BootWorld.PressInfoOK();

				if (wakeFails)
				{
					Question().OnClickYes();
					Assert.Equal("Info_Msg_WaitForServer", BootWorld.PressInfoOK());
				}
				else
					Question().OnClickNo();

				Game.RunUntil(() => BootWorld.ActiveScene == CEO.RestartSceneName);
				Assert.Equal(wakeFails ? 1 : 0, server.RequestsOf(WASPacket.WASAPI.RESTART_ACCOUNT).Count);
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.LOGIN));
			}
		}
	}
}
