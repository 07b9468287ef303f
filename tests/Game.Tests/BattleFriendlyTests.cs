using MafiaPacket;
using Nettention.Proud;
using Xunit;

namespace Game.Tests
{
	public class BattleFriendlyTests
	{
		[Fact]
		public void AFriendlyBattleChallengeAcceptedInItsPopupIsPlayedOnTheChallengersMap()
		{
			using (BattleWorld world = new BattleWorld())
			{
				MasterTable.Instance.master_map = new MasterData.MasterMapInfo[0];
				MasterTable.Instance.master_family_mark = new MasterData.MasterFamilyMark[0];
				ChatServer chat = new ChatServer();
				chat.ConnectGame();
				// The challenge must arrive in the lobby. Outside it, the challenge is declined
				// automatically, as the next test shows.
				mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
				world.Was.Reply(WASPacket.WASAPI.END_FRIENDLY_BATTLE, "{\"battle_result\":{\"result\":2}}");
				chat.Send.S2CRequest_FriendlyBattle(chat.Client, RmiContext.ReliableSend, BattleWorld.Rival, "Rival", 10, 1100, BattleWorld.Me, 12, 2, 555, "", 0);
				Game.RunUntil(() => world.Popups.Contains("ResponseFriendlyBattlePopup"));

				ResponseFriendlyBattlePopup challenge = Prefab.Popup<ResponseFriendlyBattlePopup>();
				challenge.OnOpenEnter(world.PopupData[world.Popups.IndexOf("ResponseFriendlyBattlePopup")], () => { });
				challenge.OnAccept();

				// The tier_id sent comes from the challenge.
				Assert.Equal(2, (int)world.WaitForRequest(WASPacket.WASAPI.START_FRIENDLY_BATTLE)["tier_id"]);
				world.EnterAndRegister("FriendlMatchRequest");
				Assert.Equal("FriendlMatchRequest 555 7 1200 9", world.Match.CallsOf("FriendlMatchRequest")[0]);
				// Accepting answers the chat server with 0. The automatic decline in the next test
				// answers with 3.
				Assert.Equal("Response_FriendlyBattle 8 0 555", chat.WaitFor("Response_FriendlyBattle"));
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "fr-room", BattleType.PVP_Friendlybattle);

				Assert.Equal(8, (int)world.WaitForRequest(WASPacket.WASAPI.GET_FRIENDLY_BATTLE_USER_INFO)["battle_account_idx"]);
				Assert.Equal("Join fr-room 7 8 PVP_FRIEND 12", world.Battle.WaitFor("Join"));
				GameManager.Instance.ReadyToGo();
				world.Battle.WaitFor("Ready");
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 2 });
				// The result is posted with the battle room id.
				Assert.Equal("fr-room", (string)world.WaitForRequest(WASPacket.WASAPI.END_FRIENDLY_BATTLE)["room_id"]);
				// The temporary battle user data is cleared once the result is handled.
				Game.RunUntil(() => LocalUserDataContainer.Instance.TempBattleUserData == null);
			}
		}

		[Fact]
		public void AChallengeOutsideTheLobbyIsDeclinedAutomatically()
		{
			using (BattleWorld world = new BattleWorld())
			{
				ChatServer chat = new ChatServer();
				chat.ConnectGame();
				chat.Send.S2CRequest_FriendlyBattle(chat.Client, RmiContext.ReliableSend, BattleWorld.Rival, "Rival", 10, 1100, BattleWorld.Me, 12, 2, 555, "", 0);

				Game.Frames(3);
				// Lets the chat server process the decline before its calls are checked.
				chat.Server.FrameMove();
				Assert.False(world.Popups.Contains("ResponseFriendlyBattlePopup"));
				Assert.Equal(new[] { "Response_FriendlyBattle 8 3 555" }, chat.CallsOf("Response_FriendlyBattle"));
			}
		}

		[Fact]
		public void AFamilyMembersChallengeAcceptedFromTheChatIsPlayedAndItsResultPostedBack()
		{
			using (BattleWorld world = new BattleWorld())
			{
				LocalUserData.Instance.family = new MasterData.WASObject_Family { family_idx = 60 };
				ChatServer chat = new ChatServer();
				chat.ConnectGame();
				world.Was.Reply(WASPacket.WASAPI.FAMILY_BATTLE_ACCEPT, "{\"family_chat\":{\"family_chat_idx\":900}}");
				world.Was.Reply(WASPacket.WASAPI.FAMILY_BATTLE_RESULT, "{\"family_chat\":{\"family_chat_idx\":901},\"battle_result\":{\"result\":2}}");
				RequestFriendlyBattleUI row = Prefab.Make<RequestFriendlyBattleUI>(null, true);
				row.UpdateUI(new MAFIA.Chat.RequestFriendlyBattle { chatIndex = 900, userIndex = BattleWorld.Rival, userName = "Rival", fame = 1100, message = "duel?" });

				EventDelegate.Execute(row.confirmButton.onClick);

				Assert.Equal(900, (int)world.WaitForRequest(WASPacket.WASAPI.FAMILY_BATTLE_ACCEPT)["family_chat_idx"]);
				world.EnterAndRegister("FriendMatchOk");
				Assert.Equal("FriendMatchOk 900 7 1200 8", world.Match.CallsOf("FriendMatchOk")[0]);
				chat.RunUntil(() => chat.CallsOf("WasUpdateDone").Count == 2);
				// Before the battle, the chat server is told twice about chat 900.
				Assert.Equal(new[] { "WasUpdateDone 60 900", "WasUpdateDone 60 900" }, chat.CallsOf("WasUpdateDone"));
				Assert.Equal("SuccInsertFriendMatch 900", chat.CallsOf("SuccInsertFriendMatch")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "fam-room", BattleType.PVP_FamilyBattle);

				Assert.Equal("Join fam-room 7 8 PVP_FAMILY_FRIEND 0", world.Battle.WaitFor("Join"));
				// A family friend match starts with ai_battle set to 1.
				Assert.Equal(1, (int)world.WaitForRequest(WASPacket.WASAPI.START_PVP)["ai_battle"]);
				GameManager.Instance.ReadyToGo();
				world.Battle.WaitFor("Ready");
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 1 });

				Assert.Equal(900, (int)world.WaitForRequest(WASPacket.WASAPI.FAMILY_BATTLE_RESULT)["family_chat_idx"]);
				chat.RunUntil(() => chat.CallsOf("WasUpdateDone").Count == 3);
				// The third update uses the chat index 901 from the result reply.
				Assert.Equal("WasUpdateDone 60 901", chat.CallsOf("WasUpdateDone")[2]);
			}
		}

		[Fact]
		public void AFamilyChallengeTheServerRefusesCanBeSentAgain()
		{
			using (BattleWorld world = new BattleWorld())
			{
				MasterTable.Instance.master_map = new MasterData.MasterMapInfo[0];
				LocalUserData.Instance.family = new MasterData.WASObject_Family { family_idx = 60 };
				world.Was.Reply(WASPacket.WASAPI.FAMILY_BATTLE_REQUEST, "{\"error\":{\"errno\":40,\"type\":1,\"errmessage\":\"busy\"}}");
				RequestFriendlyBattlePopup popup = Prefab.Popup<RequestFriendlyBattlePopup>();
				popup.OnOpenEnter(new RequestFriendlyBattlePopupData(MAFIA.FRIENDLY_BATTLE_TYPE.FAMILY), () => { });

				popup.Send();
				// The button stays disabled while the request is in flight. The error reply
				// enables it again and restores its label.
				Assert.False(popup.sendButton.isEnabled);
				world.WaitForRequest(WASPacket.WASAPI.FAMILY_BATTLE_REQUEST);
				Game.Settle();

				Assert.True(popup.sendButton.isEnabled);
				Assert.Equal("Family_Send", popup.sendLabel.text);
			}
		}

		[Theory]
		[InlineData(false, "FriendMatchOk 555 7 1200 9")]
		[InlineData(true, "FriendlMatchRequest 900 7 1200 8")]
		public void AFriendMatchWaitsUpTo150SecondsAndAFamilyOneThenWithdrawsItsRequest(bool family, string matchCall)
		{
			using (BattleWorld world = new BattleWorld())
			{
				new ChatServer().ConnectGame();
				if (family)
					world.Start(BattleType.PVP_FamilyBattle, new FamilyFriendlyBattleInfo(900, true, 14));
				else
					world.Start(BattleType.PVP_Friendlybattle, new FriendlyBattleInfo(555, true, 12, BattleWorld.Rival));
				// The first word of the expected call is the call's name.
				string call = matchCall.Split(' ')[0];
				world.EnterAndRegister(call);
				Assert.Equal(matchCall, world.Match.CallsOf(call)[0]);

				// There is no timeout at 148 s but there is one by 151 s, so the limit falls in
				// between.
				world.PassServerTime(148);
				Assert.Empty(world.Popups.FindAll(p => p.StartsWith("InfoPopup")));
				world.PassServerTime(3);

				Assert.Contains("InfoPopup: Net_Error_MS_MATCH_TIMOUT", world.Popups);
				Assert.Contains("MatchCanceled", world.Events);
				// Only the family match withdraws its request on timeout.
				if (family)
					Assert.Equal(900, (int)world.WaitForRequest(WASPacket.WASAPI.FAMILY_BATTLE_REQUEST_CANCLE)["family_chat_idx"]);
				else
					Assert.Empty(world.Was.RequestsOf(WASPacket.WASAPI.FAMILY_BATTLE_REQUEST_CANCLE));
			}
		}
	}
}
