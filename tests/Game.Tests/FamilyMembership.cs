/*
 * Tests joining, searching for, leaving and founding a family, the join button's checks, and kicks
 * pushed from the chat server. FamilyTables adds one region whose Code2 is the device's country,
 * two family marks, a tutorial guide row and a 50-member cap. Tattaglia builds family 700 in that
 * region, Panel activates a FamilyPanelUI and gives it a family, and FamilyJson forms the family
 * part of server replies. Tests that use the network queue replies on WasServer before the action
 * that sends the request. They then wait on ChatServer calls or on game state before asserting.
 */
using MAFIA.Chat;
using MAFIA.Family;
using MasterData;
using Nettention.Proud;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FamilyMembership
	{
		/// <summary>
		/// The device's country code. It serves as the home region's Code2 and as the expected
		/// family_local in requests.
		/// </summary>
		static string Country
		{
			get { return Singleton<NativeManager>.Instance.nativeController.NativeLocale.CountryCode; }
		}

		static void FamilyTables()
		{
			MasterTable.Instance = new MasterTable
			{
				master_family_local = new[] { new MasterFamilyRegion { Order = 1, Name = "Region_Home", Code2 = Country } },
				master_family_mark = new[] { new MasterFamilyMark { ID = 0 }, new MasterFamilyMark { ID = 1 } },
				master_contents_guide = new[] { new MasterContentsGuide { CompleteType = "Tutorial", CompleteValue = 15, Value = 10 } },
			};
			// The cap used by the join checks. The Code_Full_Member row gives the family 50
			// members to reach it.
			Singleton<GlobalValue>.Instance.family_max_member_count = 50;
		}

		/// <summary>
		/// With the defaults, the family is public, needs no fame, has 10 members, is in the
		/// player's own region and uses mark 1.
		/// </summary>
		static WASObject_Family Tattaglia(uint joinType = (uint)FamilyJoinType.Public, uint joinFame = 0, uint members = 10)
		{
			return new WASObject_Family { family_idx = 700, family_name = "Tattaglia", family_local = Country, family_join_type = joinType, family_join_fame = joinFame, family_member_count = members, family_mark_master_id = 1 };
		}

		static FamilyPanelUI Panel(WASObject_Family family)
		{
			FamilyPanelUI panel = Prefab.Make<FamilyPanelUI>();
			panel.gameObject.SetActive(true);
			panel.SetFamilyInfoData(family);
			return panel;
		}

		/// <summary>
		/// Holds only the index, name and member count. For example, FamilyJson(700, 11) gives
		/// family 700 with one member more than Tattaglia's default of 10.
		/// </summary>
		static string FamilyJson(ulong idx, uint members)
		{
			return "{\"family_idx\":" + idx + ",\"family_name\":\"Tattaglia\",\"family_member_count\":" + members + "}";
		}

		[Fact]
		public void JoiningAFamilyMakesThePlayerAMemberAndEntersItsChatChannel()
		{
			Game.Reset();
			FamilyUi.Player(0);
			// Level 20 matches the passing rows of the join-button theory, where level 5 fails
			// with Code_Low_level.
			LocalUserData.Instance.user_level = 20;
			FamilyTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// The reply gives the new family, a member row for account 1001, and chat index
				// 51. Account 1001 is the account the later prefs and chat checks use for the
				// player.
				server.Reply(WASPacket.WASAPI.JOIN_FAMILY_REQUEST, "{\"family\":" + FamilyJson(700, 11) + ",\"family_member\":[{\"family_idx\":700,\"account_idx\":1001,\"family_member_grade\":1}],\"family_chat\":{\"family_chat_idx\":51}}");
				chat.Join();
				FamilyPanelUI panel = Panel(Tattaglia());
				Assert.True(panel.joinButton.isEnabled);

				panel.JoinFamily();
				// Joining finishes with the chat server call EnterGuild_Channel for family 700 and
				// account 1001.
				chat.RunUntilCall("EnterGuild_Channel 700 1001 true");

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.JOIN_FAMILY_REQUEST)[0];
				Assert.Equal(700, (int)request["family_idx"]);
				Assert.Equal(700ul, LocalUserData.Instance.family.family_idx);
				// Membership is also recorded in player prefs under account 1001.
				Assert.True(MafiaPlayerPrefs.WasInFamily(1001));
				Assert.Contains("WasUpdateDone 700 51", chat.Calls);
				Assert.Contains("Update_GuildInfo 700", chat.Calls);
				Assert.Contains("Family_JoinedMessage", screen.Notices);
			}
		}

		[Fact]
		public void SearchingFromTheSearchBarAsksForFamiliesByItsText()
		{
			Game.Reset();
			FamilyUi.Player(0);
			FamilyTables();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.SEARCH_FAMILY, "{\"search_family_list\":[],\"total_count\":0}");
				SearchTab tab = Prefab.Make<SearchTab>(null, true);
				tab.searchInput.value = "Tattaglia";

				tab.SendSearchFamily();
				// The request is read only after it has arrived, so the test waits for it.
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.SEARCH_FAMILY).Count > 0);

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.SEARCH_FAMILY)[0];
				Assert.Equal("Tattaglia", (string)request["keyword"]);
				// The search sends the player's own country code as family_local.
				Assert.Equal(Country, (string)request["family_local"]);
			}
		}

		/// <summary>
		/// Columns are: already in a family, required fame, join type, member count, hours since
		/// leaving, level, and the expected first notice. A null notice means the button stays
		/// enabled and no notice is shown. The player has fame 500, so a requirement of 900 fails.
		/// 50 members hits the cap of 50. Leaving 6 hours ago gives Label_Family_24h, while 48
		/// hours passes. A Limit_Local family in the player's own region can be joined.
		/// </summary>
		[Theory]
		[InlineData(true, 0u, FamilyJoinType.Public, 10u, 48, 20u, "Code_Already_Family")]
		[InlineData(false, 900u, FamilyJoinType.Public, 10u, 48, 20u, "Code_Low_Fame")]
		[InlineData(false, 0u, FamilyJoinType.Closed, 10u, 48, 20u, "Code_Close_Family")]
		[InlineData(false, 0u, FamilyJoinType.Public, 50u, 48, 20u, "Code_Full_Member")]
		[InlineData(false, 0u, FamilyJoinType.Public, 10u, 48, 5u, "Code_Low_level")]
		[InlineData(false, 0u, FamilyJoinType.Public, 10u, 6, 20u, "Label_Family_24h")]
		[InlineData(false, 0u, FamilyJoinType.Limit_Local, 10u, 48, 20u, null)]
		public void TheJoinButtonIsOnlyLiveWhenThePlayerMayJoinAndOtherwiseSaysWhy(bool inFamily, uint joinFame, FamilyJoinType joinType, uint members, int hoursSinceLeaving, uint level, string why)
		{
			Game.Reset();
			FamilyUi.Player(inFamily ? 500u : 0u);
			LocalUserData.Instance.league.user_fame = 500;
			LocalUserData.Instance.user_level = level;
			// The leave time is set relative to the clock, so the check sees exactly 48 or 6
			// hours.
			LocalUserData.Instance.family_leave_datetime = System.DateTime.Now.AddHours(-hoursSinceLeaving);
			FamilyTables();
			using (Popups screen = new Popups())
			{
				FamilyPanelUI panel = Panel(Tattaglia((uint)joinType, joinFame, members));
				// The click goes through Unity's SendMessage, so the button's own OnClick handler
				// runs the checks.
				panel.joinButton.gameObject.SendMessage("OnClick");

				Assert.Equal(why == null, panel.joinButton.isEnabled);
				// Only the first notice is compared.
				Assert.Equal(why, screen.Notices.Count > 0 ? screen.Notices[0] : null);
			}
		}

		/// <summary>
		/// With 1 member, no GET_FAMILY_INFO is sent afterwards and the panel's family info stays
		/// hidden. With 3 members, the family is fetched again (the reply holds members - 1) and
		/// the family info shows.
		/// </summary>
		[Theory]
		[InlineData(1u, false)]
		[InlineData(3u, true)]
		public void LeavingAsksFirstThenLeavesTheChannelAndDropsTheFamily(uint members, bool familyFetched)
		{
			Game.Reset();
			FamilyUi.Player(500, memberCount: members);
			FamilyTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.LEAVE_FAMILY, "{\"family_chat\":{\"family_chat_idx\":52}}");
				server.Reply(WASPacket.WASAPI.GET_FAMILY_INFO, "{\"search_family\":" + FamilyJson(500, members - 1) + ",\"search_family_member\":[]}");
				chat.Join();
				// Stores family 500 for account 1001, so the later WasInFamily(1001) check shows
				// that leaving clears it.
				MafiaPlayerPrefs.SaveUserFamilyIndex(1001, 500);

				FamilyPanelUI panel = Panel(LocalUserData.Instance.family);
				panel.SendLeave();
				Assert.Equal("Info_Msg_leaveFamily", screen.LastInfo.infoText);
				// Nothing is sent until the confirm box's btn1CallBack runs.
				Assert.Empty(server.Requests);
				screen.LastInfo.btn1CallBack();
				chat.RunUntilCall("Out_of_Guild_Channel 500 1001");
				Game.RunUntil(() => LocalUserData.Instance.family == null);
				// More frames are allowed when a fetch is expected, so its request and the panel
				// update have time to happen.
				Game.Frames(familyFetched ? 60 : 5);

				Assert.False(MafiaPlayerPrefs.WasInFamily(1001));
				Assert.Contains("WasUpdateDone 500 52", chat.Calls);
				Assert.Equal(familyFetched, server.RequestsOf(WASPacket.WASAPI.GET_FAMILY_INFO).Count > 0);
				Assert.Equal(familyFetched, panel.familyInfo.activeSelf);
				Assert.Contains("Family_LeftMessage", screen.Notices);
			}
		}

		[Fact]
		public void FoundingAFamilySendsItsSettingsAndOpensItsChat()
		{
			Game.Reset();
			FamilyUi.Player(0);
			FamilyTables();
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.Make<FamilyInfoPopup>()))
			{
				server.Reply(WASPacket.WASAPI.MAKE_FAMILY, "{\"family\":" + FamilyJson(800, 1) + "}");
				chat.Join();
				bool chatOpened = false;
				PopupManager.Open<FamilyInfoPopup>(new FamilyInfoPopupData { OpenChatTab = () => chatOpened = true });
				Game.RunUntil(() => screen.Opened<FamilyInfoPopup>() != null);
				FamilyInfoPopup popup = screen.Opened<FamilyInfoPopup>();
				// The confirm button is disabled before any name is entered.
				Assert.False(popup.confirmButton.isEnabled);

				popup.familyNameField.value = "Tattaglia";
				popup.CheckFamilyName();
				// Two fame steps and one join-type step give a join fame of 400 and Limit_Local,
				// as the request checks below show.
				popup.IncreseFameCondtion();
				popup.IncreseFameCondtion();
				popup.IncreseJoinType();
				popup.SendConfirm();
				// MakeGuild carries family 800 from the MAKE_FAMILY reply, the typed name, and
				// account 1001.
				chat.RunUntilCall("MakeGuild 800 Tattaglia 1001");
				Game.RunUntil(() => screen.Opened<FamilyInfoPopup>() == null);

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.MAKE_FAMILY)[0];
				Assert.Equal("Tattaglia", (string)request["family_name"]);
				// No description was typed, so the default label key is sent.
				Assert.Equal("Label_family_basic_desc", (string)request["family_desc"]);
				Assert.Equal(400, (int)request["family_join_fame"]);
				Assert.Equal((int)FamilyJoinType.Limit_Local, (int)request["family_join_type"]);
				Assert.Equal(Country, (string)request["family_local"]);
				// The popup data's OpenChatTab callback ran after founding.
				Assert.True(chatOpened);
			}
		}

		[Fact]
		public void FoundingFromACountryWithoutARegionStartsOnTheDefaultRegion()
		{
			Game.Reset();
			FamilyUi.Player(0);
			FamilyTables();
			// The only region's Code2 no longer matches the device country. The region field still
			// shows Region_Home.
			MasterTable.Instance.master_family_local = new[] { new MasterFamilyRegion { Order = 1, Name = "Region_Home", Code2 = Country + "X" } };
			using (new WasServer())
			using (Popups screen = new Popups(Prefab.Make<FamilyInfoPopup>()))
			{
				PopupManager.Open<FamilyInfoPopup>(new FamilyInfoPopupData());
				Game.RunUntil(() => screen.Opened<FamilyInfoPopup>() != null);

				Assert.Equal("Region_Home", screen.Opened<FamilyInfoPopup>().familyRegion.text);
			}
		}

		/// <summary>
		/// A kick for family 500, the player's own, clears LocalUserData.family. A kick for family
		/// 900 leaves it set.
		/// </summary>
		[Theory]
		[InlineData(500ul, true)]
		[InlineData(900ul, false)]
		public void AKickFromTheChatServerDropsOnlyThePlayersOwnFamily(ulong kickedFrom, bool dropped)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ChatServer chat = new ChatServer();
			chat.Join();

			// The chat server sends S2CKickUser to the client reliably, with the family index and
			// account 1001. Three frames let the client handle it.
			chat.Send.S2CKickUser(chat.Client, RmiContext.ReliableSend, kickedFrom, 1001);
			Game.Frames(3);

			Assert.Equal(dropped, LocalUserData.Instance.family == null);
		}
	}
}
