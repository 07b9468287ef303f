/*
 * Walks a battle's network path through BattleWorld's fake matching, battle and web API servers:
 * entering the match server, registering, matching, joining the room, readying, ending and
 * reporting the result. Each test queues web replies before Start so they are in place when the
 * client asks. The flows cover ranked PVP, PVP that turns into an AI battle, normal mode against a
 * bot and challenge mode, and a last theory checks challenge cards given no challenge.
 */
using MafiaPacket;
using Nettention.Proud;
using Xunit;

namespace Game.Tests
{
	public class BattlePvpTests
	{
		/// <summary>
		/// Ends the battle with team 1 winning over team 2. It sends PVEEnd when pve is set and
		/// BattleEnd otherwise.
		/// </summary>
		static void EndBattle(BattleWorld world, bool pve = false)
		{
			BattleEndInfo end = new BattleEndInfo { winner_team_id = 1, loser_team_id = 2 };
			if (pve)
				world.Battle.Send.PVEEnd(world.Battle.Client, RmiContext.ReliableSend, end);
			else
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, end);
		}

		[Fact]
		public void RankedPvpGoesFromTheMatchingServerToTheBattleServerAndReportsTheResult()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Was.Reply(WASPacket.WASAPI.END_PVP, "{\"battle_result\":{\"result\":2,\"reward_fame\":25}}");
				world.Start(BattleType.PVP_User);

				// Recorded calls are compared as whole strings made of the call name and its
				// arguments.
				Assert.Equal("EnterMatchServer 7 1200 0", world.Match.WaitFor("EnterMatchServer"));
				world.EnterAndRegister();
				Assert.Equal("MatchRequest 7 1200 1 12", world.Match.CallsOf("MatchRequest")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "room-1", BattleType.PVP_User);

				Assert.Equal("Join room-1 7 8 PVP 0", world.Battle.WaitFor("Join"));
				// Once the room is joined, the client must have left the matching server, fetched
				// the rival's info by account 8 and started PVP with ai_battle 1.
				Assert.False(world.Match.Joined);
				Assert.Equal(8, (int)world.LastRequest(WASPacket.WASAPI.GET_BATTLE_USER_INFO)["battle_account_idx"]);
				Assert.Equal(1, (int)world.WaitForRequest(WASPacket.WASAPI.START_PVP)["ai_battle"]);

				GameManager.Instance.ReadyToGo();
				Assert.Equal("Ready room-1", world.Battle.WaitFor("Ready"));
				world.Battle.Send.BattleStart(world.Battle.Client, RmiContext.ReliableSend, new BattleStartInfo { room_id = "room-1" }, new BattleStartParam());
				// After Ready and BattleStart, the end packet must make the client report END_PVP
				// with the room id and take fame 25 from the reply. Events must list the match
				// reply, duel start and duel end in that order.
				EndBattle(world);

				Assert.Equal("room-1", (string)world.WaitForRequest(WASPacket.WASAPI.END_PVP)["room_id"]);
				Game.RunUntil(() => GameManager.Instance.recievedGameResult);
				Assert.Equal(25, NetworkRsvDataHolder.Instance.battleResult.reward_fame);
				Assert.Equal(new[] { "MatchReply", "DuelStart", "DuelEnd" }, world.Events);
			}
		}

		[Fact]
		public void AMatchReplyAskingForAnAiOpponentTurnsTheSearchIntoAnAiBattle()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Was.Reply(WASPacket.WASAPI.GET_AI_BOT_INFO, "{\"battle_user\":{\"account_idx\":9}}");
				world.Was.Reply(WASPacket.WASAPI.END_PVP_AI, "{\"battle_result\":{\"result\":1}}");
				world.Start(BattleType.PVP_User);
				world.EnterAndRegister();
				// The match reply has an empty room and MATCH_SERVER_REQUEST_AI. The client must
				// then fetch a bot (account 9 in the reply), switch the battle type to PVP_AI and
				// match again, which makes the second MatchRequest.
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "", BattleType.PVP_User, code: NET_CONST.MATCH_SERVER_REQUEST_AI);

				world.WaitForRequest(WASPacket.WASAPI.GET_AI_BOT_INFO);
				Assert.Equal(BattleType.PVP_AI, world.Holder.GetNowBattleType());
				world.Match.RunUntil(() => world.Match.CallsOf("MatchRequest").Count == 2);
				Assert.Equal("MatchRequest 7 1200 4 12", world.Match.CallsOf("MatchRequest")[1]);
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "ai-room", BattleType.PVP_AI);

				Assert.Equal("Join ai-room 7 9 PVP_AI 0", world.Battle.WaitFor("Join"));
				// ai_battle is 2 here, and the end is reported under END_PVP_AI with ai_room_id
				// instead of room_id.
				Assert.Equal(2, (int)world.WaitForRequest(WASPacket.WASAPI.START_PVP)["ai_battle"]);
				EndBattle(world);
				Assert.Equal("ai-room", (string)world.WaitForRequest(WASPacket.WASAPI.END_PVP_AI)["ai_room_id"]);
			}
		}

		[Fact]
		public void NormalModeBattleIsPlayedAgainstTheServersAiBot()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Was.Reply(WASPacket.WASAPI.GET_NORMAL_AI_BOT_INFO, "{\"battle_user\":{\"account_idx\":9},\"ai_pool_id\":3}");
				world.Was.Reply(WASPacket.WASAPI.END_NORMAL_BATTLE_AI, "{\"battle_result\":{\"result\":2}}");
				world.Start(BattleType.Normal_AI);
				world.EnterAndRegister();
				// The bot is fetched before the first MatchRequest, unlike the AI fallback above.
				// Result 2 in the end reply must read as a win.
				world.WaitForRequest(WASPacket.WASAPI.GET_NORMAL_AI_BOT_INFO);
				Assert.Equal("MatchRequest 7 1200 200 12", world.Match.CallsOf("MatchRequest")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "normal-room", BattleType.Normal_AI);

				Assert.Equal("Join normal-room 7 9 Normal_AI 0", world.Battle.WaitFor("Join"));
				Assert.Equal(2, (int)world.WaitForRequest(WASPacket.WASAPI.START_NORMAL_BATTLE)["ai_battle"]);
				GameManager.Instance.ReadyToGo();
				Assert.Equal("Ready normal-room", world.Battle.WaitFor("Ready"));
				EndBattle(world);
				Assert.Equal("normal-room", (string)world.WaitForRequest(WASPacket.WASAPI.END_NORMAL_BATTLE_AI)["ai_room_id"]);
				Game.RunUntil(() => GameManager.Instance.recievedGameResult);
				Assert.True(NetworkRsvDataHolder.Instance.battleResult.IsWin);
			}
		}

		[Fact]
		public void ChallengeBattleEntersWithTheChallengeAndMatchesOnItsQueue()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// MasterTable.Instance is replaced as a whole and holds only challenge 31. Its id
				// must appear in EnterMatchServer, its MatchID 220 in MatchRequest and its
				// MapPathGroupID 6 in Join.
				MasterTable.Instance = new MasterTable { master_challenge_normal = new[] { new MasterData.MasterChallengeNormal { ID = 31, MatchID = 220, MapPathGroupID = 6 } } };
				world.Was.Reply(WASPacket.WASAPI.END_CHALLENGE_BATTLE, "{\"battle_result\":{\"result\":2},\"win_count\":4}");
				MasterData.WASObject_ChellengeInfo challenge = new MasterData.WASObject_ChellengeInfo { challenge_idx = 77, challenge_master_id = 31, mode = 1, win = 3 };
				world.Start(BattleType.PVP_Challenge, challenge);

				Assert.Equal("EnterMatchServer 7 1200 31", world.Match.WaitFor("EnterMatchServer"));
				world.EnterAndRegister();
				Assert.Equal("MatchRequest 7 3 220 12", world.Match.CallsOf("MatchRequest")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "ch-room", BattleType.PVP_Challenge);

				Assert.Equal("Join ch-room 7 8 PVP_CHALLENGE 6", world.Battle.WaitFor("Join"));
				Assert.Equal(8, (int)world.LastRequest(WASPacket.WASAPI.GET_CHALLENGE_BATTLE_USER_INFO)["battle_account_idx"]);
				GameManager.Instance.ReadyToGo();
				EndBattle(world);
				// The end report names the challenge by challenge_idx 77 and by its room. The
				// reply's win_count of 4 must land in challengeWinCount.
				LitJson.JsonData end = world.WaitForRequest(WASPacket.WASAPI.END_CHALLENGE_BATTLE);
				Assert.Equal(77, (int)end["challenge_idx"]);
				Assert.Equal("ch-room", (string)end["room_id"]);
				Game.RunUntil(() => CEO.Instance.IsChallengeWin);
				Assert.Equal(4u, NetworkRsvDataHolder.Instance.battleResult.challengeWinCount);
			}
		}

		[Theory]
		[InlineData(typeof(ChallengeRewardStatus))]
		[InlineData(typeof(ChallengeInProgressStatus))]
		public void AChallengeCardWithNoChallengeLeftStillWiresItsButton(System.Type card)
		{
			Game.Reset();
			// Both card types receive UpdateUI(null) and must still end with exactly one listener
			// on their click button.
			ChallengeModeStatus status = (ChallengeModeStatus)new UnityEngine.GameObject("Card").AddComponent(card);
			Prefab.Fill(status, 2);

			status.UpdateUI(null);

			Assert.Single(status.clickButton.onClick);
		}
	}
}
