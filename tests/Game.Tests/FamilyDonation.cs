/*
 * Tests family gun donations: asking for a gun, donating to another member's request, the limits
 * that block a donation and the chat announcements that follow. DonationTables fills the master
 * table and LocalUserData with one common gun, the league's daily limit and the per-request limit.
 * Request builds a request message with chat index 70 from a given user, and Row puts its UI row
 * in a chat list panel. Network calls go to a local WasServer and ChatServer. Assertions check
 * recorded requests, chat calls in order, button states and notices.
 */
using System;
using System.Collections.Generic;
using MAFIA.Chat;
using MasterData;
using Nettention.Proud;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FamilyDonation
	{
		/// <summary>
		/// Master id of the only gun in the tables, used as both its ID and its GunID.
		/// </summary>
		const uint Gun = 11;

		// A common gun the player owns, and the daily and per-request donation limits.
		static void DonationTables(uint owned = 3, uint level = 2, uint donatedToday = 0)
		{
			// The defaults give three owned guns at level 2 and nothing donated today. League 3
			// allows 5 common donations a day, and family_gun_donation_common_limit is set to 2,
			// the number of guns this player may give to one request.
			MasterTable.Instance = new MasterTable
			{
				master_gun_client = new[] { new MasterGunInfo { ID = Gun, GunID = Gun, LocalName = "Gun_Tommy", Rarity_TGunRarity_ID = 1 } },
				master_gun_company = new MasterGunCompany[0],
				master_gun_rarity = new[] { new MasterGunRarity { ID = 1, Rarity = "Common" } },
				master_league = new[] { new MasterLeagueInfo { ID = 3, CommonPerDayLimit = 5 } },
				master_system_alarm = new[] { new MasterSystemAlarm { Type1 = 10001, Type2 = 0, Local_txt01 = "{0} x{1} from {2}" } },
			};
			LocalUserData.Instance.league.league_master_id = 3;
			// An owned count of zero leaves the player with no gun rows at all.
			LocalUserData.Instance.gun = owned == 0 ? new WAS_GunInfo[0] : new[] { new WAS_GunInfo { gun_master_id = Gun, gun_level = level, gun_count = owned } };
			LocalUserData.Instance.family_donation = donatedToday == 0 ? new WASObject_Donation[0] : new[] { new WASObject_Donation { family_donation_type = 2, family_donation_count = donatedToday, gun_rarity = 1 } };
			Singleton<GlobalValue>.Instance.family_gun_donation_common_limit = 2;
			Singleton<GlobalValue>.Instance.family_gun_request_cooltime = 3600;
		}

		static RequestDonation Request(ulong from, uint fromMe = 0)
		{
			// The request asks for 5 guns and has received 1. fromMe is how many this player has
			// already given to it.
			return new RequestDonation { chatIndex = 70, userIndex = from, userName = "Sonny", familyIndex = 500, sentTime = DateTime.Now, gunMasterIndex = Gun, totalDonationCount = 5, recvDonationCount = 1, donatedCountFromMe = fromMe };
		}

		// The chat row of a donation request, in the chat list's panel; the reward effects (art prefabs) are left out.
		static RequestDonationUI Row(RequestDonation request)
		{
			GameObject list = new GameObject("ChatList");
			list.AddComponent<UIPanel>();
			RequestDonationUI row = Prefab.Make<RequestDonationUI>(list.transform);
			// The reward effect prefabs are cleared, so donating plays no effect.
			row.familyPointRewardPrefab = row.familyExpRewardPrefab = row.userExpRewardPrefab = null;
			row.gameObject.SetActive(true);
			row.UpdateMessage(request);
			return row;
		}

		static string DonatedChat(uint fromMe)
		{
			// DONATE reply: the received count is 1 plus fromMe and the sent count is fromMe, with
			// 5 family points as reward. With fromMe 1 the request shows 2 received out of 5.
			return "{\"family_chat\":{\"family_chat_idx\":70,\"family_idx\":500,\"account_idx\":2002,\"user_nickname\":\"Sonny\",\"family_chat_type\":6,\"family_chat_gun_master_id\":11,\"family_chat_gun_request_cnt\":5,\"family_chat_gun_recv_cnt\":" + (1 + fromMe)
				+ ",\"family_chat_gun_send_cnt\":" + fromMe + ",\"family_chat_visible\":1,\"family_chat_datetime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"},\"reward_family_point\":5}";
		}

		[Fact]
		public void AskingTheFamilyForAGunPostsTheRequestAndAnnouncesIt()
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				string until = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
				// The reply sets the next request time an hour ahead and returns chat 70. The
				// client announces chat 70 with WasUpdateDone.
				server.Reply(WASPacket.WASAPI.DONATION_REQUEST, "{\"user\":{\"family_donation_request_datetime\":\"" + until + "\"},\"family_chat\":{\"family_chat_idx\":70,\"family_idx\":500,\"account_idx\":1001}}");
				chat.Join();
				ChatTab tab = Prefab.Make<ChatTab>();

				tab.SendRequestDonation(new List<GunSelectInfo> { new GunSelectInfo(Gun, 1) });
				chat.RunUntilCall("WasUpdateDone 500 70");

				Assert.Equal((int)Gun, (int)server.RequestsOf(WASPacket.WASAPI.DONATION_REQUEST)[0]["gun_master_id"]);
				// After the request the tab label shows the requesting state.
				Assert.Equal("Label_REQUESTING", tab.requestLabel.text);
			}
		}

		[Fact]
		public void DonatingToARequestGivesOneGunAndTellsTheFamilyAfterAMoment()
		{
			Game.Reset();
			FamilyUi.Player(500);
			DonationTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.DONATE, DonatedChat(1));
				chat.Join();
				RequestDonationUI row = Row(Request(2002));
				// The defaults allow a donation: 3 guns owned, none given to this request and none
				// given today.
				Assert.True(row.donationButton.isEnabled);

				row.Donate();
				// The button is disabled at once, so the row cannot donate twice while the call is
				// pending.
				Assert.False(row.donationButton.isEnabled);
				// The guild info update goes out first and the donation announcement only later.
				// The order is proven by the announcement's absence in between. The announcement
				// carries chat 70, receiver 2002, gun 11, count 1 and the player's nickname.
				chat.RunUntilCall("Update_GuildInfo 500");
				Assert.DoesNotContain(chat.Calls, c => c.StartsWith("DonatedWASUpdateDone"));
				chat.RunUntilCall("DonatedWASUpdateDone 500 70 2002 11 1 Vito");

				Assert.Equal(70, (int)server.RequestsOf(WASPacket.WASAPI.DONATE)[0]["family_chat_idx"]);
			}
		}

		[Fact]
		public void AnErrorReplyToADonationShowsTheServersMessageAndLetsThePlayerDonateAgain()
		{
			Game.Reset();
			FamilyUi.Player(500);
			DonationTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.DONATE, "{\"error\":{\"errno\":30,\"type\":1,\"errmessage\":\"request closed\"}}");
				chat.Join();
				RequestDonationUI row = Row(Request(2002));

				row.Donate();
				// The error's errmessage is shown as a notice, and the button is enabled again.
				Game.RunUntil(() => screen.LastNotice == "request closed");

				Assert.True(row.donationButton.isEnabled);
			}
		}

		[Theory]
		[InlineData(10, new[] { "DonatedWASUpdateDone 500 70 2002 11 5 Vito" })]
		[InlineData(45, new[] { "DonatedWASUpdateDone 500 70 2002 11 2 Vito", "DonatedWASUpdateDone 500 70 2002 11 3 Vito" })]
		public void DonationsToOneRequestWithinTheDelayAreAnnouncedTogether(int framesBetween, string[] announced)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			chat.Join();
			ChatServerClient client = Singleton<ChatServerClient>.Instance;

			client.SendDonatedWASUpdateDone(70, 2002, Gun, 2, "Vito", 1f);
			Game.Frames(framesBetween);
			client.SendDonatedWASUpdateDone(70, 2002, Gun, 3, "Vito", 1f);
			// Forty frames let the last delay run out before the recorded calls are read.
			Game.Frames(40);
			chat.Server.FrameMove();

			Assert.Equal(announced, chat.Calls.FindAll(c => c.StartsWith("DonatedWASUpdateDone")).ToArray());
		}

		[Theory]
		[InlineData(1001ul, 3u, 2u, 0u, 0u, "Label_Simple_Info_Msg_MyRequest")]
		[InlineData(2002ul, 0u, 2u, 0u, 0u, "Label_Simple_Info_Msg_LackOfGun")]
		[InlineData(2002ul, 1u, 1u, 0u, 0u, "Label_Simple_Info_Msg_LeastOwned")]
		[InlineData(2002ul, 3u, 2u, 2u, 0u, "Label_Simple_Info_Msg_AlreadyFullDonated")]
		[InlineData(2002ul, 3u, 2u, 0u, 5u, "Label_Simple_Info_Msg_ReachDailyLimit")]
		public void ADonationIsOnlyPossibleWithinTheLimitsAndOtherwiseSaysWhy(ulong from, uint owned, uint level, uint givenByMe, uint givenToday, string why)
		{
			Game.Reset();
			FamilyUi.Player(500);
			DonationTables(owned, level, givenToday);
			using (Popups screen = new Popups())
			{
				RequestDonationUI row = Row(Request(from, givenByMe));
				// OnDonateDisable runs the checks. A blocked donation disables the button and puts
				// its reason first among the notices.
				row.OnDonateDisable();

				Assert.Equal(why == null, row.donationButton.isEnabled);
				Assert.Equal(why, screen.Notices.Count > 0 ? screen.Notices[0] : null);
				Assert.Equal(why == "Label_Simple_Info_Msg_ReachDailyLimit", row.dailyLimitCheck.activeSelf);
			}
		}

		[Theory]
		[InlineData(1001ul, true)]
		[InlineData(3003ul, false)]
		public void ADonationAnnouncedByTheChatServerRefreshesTheRequestAndAlertsOnlyItsReceiver(ulong receiver, bool alerted)
		{
			Game.Reset();
			FamilyUi.Player(500);
			DonationTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				chat.Join();

				// A donation announced for chat 70 makes the client fetch that request again. The
				// alarm, built from row 10001 with the gun's name, the count and the giver, is
				// raised only when the receiver is this player, 1001.
				chat.Send.S2CDonatedWASUpdateDone(chat.Client, RmiContext.ReliableSend, 70, receiver, (int)Gun, 2, "Sonny");
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.RECV_FAMILY_CHAT).Count > 0);

				Assert.Equal(70, (int)server.RequestsOf(WASPacket.WASAPI.RECV_FAMILY_CHAT)[0]["family_chat_idx"]);
				Assert.Equal(alerted, Singleton<SystemAlarmManager>.Instance._alarmList.Exists(a => a.content == "Gun_Tommy x2 from Sonny"));
			}
		}
	
		[Theory]
		[InlineData(300u, "Label_Simple_Info_Msg_Already_Full_Fp")]
		[InlineData(100u, "Label_Simple_info_Msg_No_Select_Gun")]
		public void GunDonationsStopOnceTheDaysFamilyPointsAreFull(uint pointsToday, string why)
		{
			Game.Reset();
			LocalUserData.Instance.daily_fp = pointsToday;
			LocalUserData.Instance.daily_max_fp = 300;
			using (Popups screen = new Popups())
			{
				DonationGunList list = Prefab.Make<DonationGunList>();
				list.gameObject.SetActive(true);

				list.CheckDonatable();
				list.donateButton.gameObject.SendMessage("OnClick");

				Assert.False(list.donateButton.isEnabled);
				Assert.Equal(new[] { why }, screen.Notices);
			}
		}

		[Fact]
		public void AChatListTakenDownNoLongerHearsARequestItSawWithEachNewMessage()
		{
			Game.Reset();
			FamilyUi.Player(500);
			DonationTables();
			GameObject view = new GameObject("ChatView");
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
			ChatListController list = Prefab.Make<ChatListController>(view.transform, false, c => c.chatBinderPrefab = Prefab.Make<ChatBinder>().gameObject);
			// The row prefabs are cleared; only the request's callbacks are checked.
			list.commonChatPrefab = list.requestDonationPrefab = null;
			list.gameObject.SetActive(true);
			ChatManager.Instance.AddLastMessage(Request(2002));
			ChatManager.Instance.AddLastMessage(new CommonChat { chatIndex = 71, userIndex = 2002, sentTime = DateTime.Now, chatMessage = "Hi" });
			// The request is added, then a newer message. After the list is deactivated, none of
			// the request's updateCallback handlers may target the list.
			MessageContainer request = ChatManager.Instance.RequestDonationList[70];

			list.gameObject.SetActive(false);

			// A null updateCallback is replaced by an empty delegate so that GetInvocationList can
			// run.
			Assert.DoesNotContain((request.updateCallback ?? (d => { })).GetInvocationList(), d => ReferenceEquals(d.Target, list));
		}

		[Fact]
		public void TheDonationScreenFetchesTheDailyFamilyPointsAgainAtTheDailyReset()
		{
			Game.Reset();
			LocalUserData.Instance.daily_fp = 300;
			// The gap sets the game's clock to a couple of seconds before the end of the day, so
			// the daily reset passes while the popup is open.
			Singleton<CEO>.Instance.serverToLocalTimeGap = DateTime.Now - DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(58);
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.Make<FamilyDonationPopup>()))
			{
				server.Reply(WASPacket.WASAPI.GET_DAILY_FP_INFO, "{\"daily_fp\":0,\"daily_max_fp\":300}");

				PopupManager.Open<FamilyDonationPopup>();
				Game.RunUntil(() => screen.Opened<FamilyDonationPopup>() != null);
				// No request is sent in the first sixty frames. The fetch comes only after the
				// reset, and its reply sets daily_fp back to 0.
				Game.Frames(60);
				Assert.Empty(server.Requests);
				Game.RunUntil(() => LocalUserData.Instance.daily_fp == 0);

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_DAILY_FP_INFO));
				Assert.Equal(300u, LocalUserData.Instance.daily_max_fp);
			}
		}
	}
}
