/*
 * Tests which family management buttons the user profile popup shows for another member, and the
 * kick flow from that popup. ProfilePopup builds the popup and a small master table. ProfileReply
 * forms the GET_USER_INFO reply JSON. OpenMember sets the viewer's and the target's grades, queues
 * that reply and opens the popup for account 2002, then waits until the popup's name label shows
 * the nickname from the reply. Each test calls Game.Reset first and then creates its fake server
 * and popup screen in using blocks.
 */
using MAFIA.Family;
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class FamilyGrades
	{
		// The profile popup as its prefab carries it: the online/offline view (0 offline with the last-login text, 1 online).
		internal static UserProfilePopup ProfilePopup()
		{
			UserProfilePopup popup = Prefab.Make<UserProfilePopup>();
			popup.spriteLeagueIcon.LeagueIcon = null;
			Prefab.Choices(popup.onlineSelector, typeof(UILabel), null);
			// League ID 3 is the league_master_id that ProfileReply sends, and mark 0 is the only
			// family mark row.
			MasterTable.Instance = new MasterTable
			{
				master_league = new[] { new MasterLeagueInfo { ID = 3, Icon = "league_3" } },
				master_family_mark = new[] { new MasterFamilyMark { ID = 0 } },
			};
			return popup;
		}

		/// <summary>
		/// Builds the reply by string concatenation. With familyIdx 0, the target_family part and
		/// the empty target_family_member list are left out. For example, ProfileReply(2002,
		/// "Sonny", 500) adds family 500, named Corleone.
		/// </summary>
		internal static string ProfileReply(ulong account, string nickname, ulong familyIdx)
		{
			return "{\"target_user\":{\"account_idx\":" + account + ",\"user_level\":12,\"user_max_exp\":100},\"target_league\":{\"account_idx\":" + account + ",\"user_nickname\":\"" + nickname + "\",\"league_master_id\":3,\"user_fame\":1200}"
				+ (familyIdx == 0 ? "" : ",\"target_family\":{\"family_idx\":" + familyIdx + ",\"family_name\":\"Corleone\"},\"target_family_member\":[]") + "}";
		}

		static UserProfilePopup OpenMember(Popups screen, WasServer server, FamilyGrade myGrade, FamilyGrade targetGrade)
		{
			FamilyUi.Player(500, myGrade, 2);
			// Keeps the first family_member entry that FamilyUi.Player set up and adds account
			// 2002 in family 500 at targetGrade.
			LocalUserData.Instance.family_member = new[]
			{
				LocalUserData.Instance.family_member[0],
				new WASObject_FamilyMember { family_idx = 500, account_idx = 2002, user_nickname = "Sonny", family_member_grade = (uint)targetGrade },
			};
			// The reply is queued before the popup opens, because opening it sends GET_USER_INFO
			// for 2002, as the first test checks.
			server.Reply(WASPacket.WASAPI.GET_USER_INFO, ProfileReply(2002, "Sonny", 500));
			PopupManager.Open<UserProfilePopup>(2002ul);
			// Waits for the label as well, so the reply has been applied before the caller reads
			// the buttons.
			Game.RunUntil(() => screen.Opened<UserProfilePopup>() != null && screen.Opened<UserProfilePopup>().labelName.text == "Sonny");
			return screen.Opened<UserProfilePopup>();
		}

		/// <summary>
		/// Each row gives the viewer's grade, the target's grade, whether kick and promote show,
		/// the promote label, and whether demote is enabled. A Leader facing a CoLeader gets
		/// Label_Delegate with demote enabled. A CoLeader facing an Elder, and an Elder facing a
		/// Member, get no buttons.
		/// </summary>
		[Theory]
		[InlineData(FamilyGrade.Leader, FamilyGrade.Member, true, "Label_Promote", false)]
		[InlineData(FamilyGrade.Leader, FamilyGrade.CoLeader, true, "Label_Delegate", true)]
		[InlineData(FamilyGrade.CoLeader, FamilyGrade.Member, true, "Label_Promote", false)]
		[InlineData(FamilyGrade.CoLeader, FamilyGrade.Elder, false, null, false)]
		[InlineData(FamilyGrade.Elder, FamilyGrade.Member, false, null, false)]
		public void OnlyLeadersAndCoLeadersAboveTheMemberMayManageIt(FamilyGrade myGrade, FamilyGrade targetGrade, bool canManage, string promoteText, bool canDemote)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(ProfilePopup()))
			{
				UserProfilePopup popup = OpenMember(screen, server, myGrade, targetGrade);

				Assert.Equal(2002, (int)server.RequestsOf(WASPacket.WASAPI.GET_USER_INFO)[0]["target_account_idx"]);
				Assert.Equal(canManage, popup.familyKickButton.gameObject.activeSelf);
				Assert.Equal(canManage, popup.familyPromoteButton.gameObject.activeSelf);
				// The label and demote state are checked only when the buttons show.
				if (canManage)
				{
					Assert.Equal(promoteText, popup.familyPromoteLabel.text);
					Assert.Equal(canDemote, popup.familyDemoteButton.isEnabled);
				}
			}
		}

		[Fact]
		public void ALeaderKicksAMemberAfterConfirmingAndTheChatServerHearsOfIt()
		{
			Game.Reset();
			FamilyUi.Player(500, FamilyGrade.Leader, 2);
			ChatServer chat = new ChatServer();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(ProfilePopup()))
			{
				// The kick reply's family_chat_idx 60 later appears in the chat server's
				// WasUpdateDone 500 60 call.
				server.Reply(WASPacket.WASAPI.KICK_FAMILY_MEMBER, "{\"family_chat\":{\"family_chat_idx\":60}}");
				chat.Join();
				UserProfilePopup popup = OpenMember(screen, server, FamilyGrade.Leader, FamilyGrade.Member);

				// SendKick raises a confirm box with CODE_Family_Kick. Its btn1CallBack is the
				// confirm action that leads to KICK_FAMILY_MEMBER.
				popup.SendKick();
				Assert.Equal("CODE_Family_Kick", screen.LastInfo.infoText);
				screen.LastInfo.btn1CallBack();
				// The test waits for KickUser with family 500 and account 2002, then for
				// Update_GuildInfo 500.
				chat.RunUntilCall("KickUser 500 2002");
				chat.RunUntilCall("Update_GuildInfo 500");

				Assert.Equal(2002, (int)server.RequestsOf(WASPacket.WASAPI.KICK_FAMILY_MEMBER)[0]["family_account_idx"]);
				Assert.Contains("WasUpdateDone 500 60", chat.Calls);
				Assert.Contains("Family_Kick", screen.Notices);
			}
		}
	}
}
