/*
 * Tests the client's matchmaking and battle-join rules through BattleWorld. Its Was, Match and
 * Battle members answer web API, matching-server and battle-server traffic. Its Popups and Events
 * record what the client showed and raised, as strings. Most tests start a PVP search and go
 * through enter and register. One server step is then withheld, failed or cancelled. The tests
 * check popups, cancel events and whether the client leaves the server it was on.
 */
using MafiaPacket;
using Nettention.Proud;
using Xunit;

namespace Game.Tests
{
	public class BattleMatchRuleTests
	{
		/// <summary>
		/// The streak field is the last one in the enter call: 2 wins give 2, and 3 losses give -3;
		/// the other fields stay the same in both cases.
		/// </summary>
		[Theory]
		[InlineData(0u, 2u, "EnterMatchServer 7 1200 2")]
		[InlineData(3u, 0u, "EnterMatchServer 7 1200 -3")]
		public void TheMatchingServerGetsAWinningStreakAsPositiveAndALosingOneAsNegative(uint losses, uint wins, string enter)
		{
			using (BattleWorld world = new BattleWorld())
			{
				LocalUserData.Instance.user_lose_streak = losses;
				LocalUserData.Instance.user_win_streak = wins;
				world.Start(BattleType.PVP_User);
				Assert.Equal(enter, world.Match.WaitFor("EnterMatchServer"));
			}
		}

		[Theory]
		[InlineData("lookup", 25, "Net_Error_WAS_MATCH_FAIL")]
		[InlineData("enter", 10, "Net_Error_MS_ENTER_FAIL")]
		[InlineData("register", 10, "Net_Error_MS_REGISTER_FAIL")]
		public void AStepLeftUnansweredCancelsTheMatchWhenItsTimeIsUp(string silentStep, int limit, string popup)
		{
			using (BattleWorld world = new BattleWorld())
			{
				if (silentStep == "lookup")
					world.Was.Reply(WASPacket.WASAPI.GET_MATCH_SERVER_INFO, "{\"error\":{\"errno\":5,\"type\":0,\"errmessage\":\"busy\"}}");
				world.Start(BattleType.PVP_User);
				if (silentStep == "lookup")
					world.WaitForRequest(WASPacket.WASAPI.GET_MATCH_SERVER_INFO);
				else
					world.Match.WaitFor("EnterMatchServer");
				// To reach the register step, the enter step is answered first, so the client
				// sends MatchRequest, which is then left unanswered.
				if (silentStep == "register")
				{
					world.Match.Send.Res_EnterMatchServer(world.Match.Client, RmiContext.ReliableSend);
					world.Match.WaitFor("MatchRequest");
				}

				world.PassServerTime(limit - 2);
				Assert.Empty(world.Popups);
				world.PassServerTime(3);

				Assert.Equal(new[] { "InfoPopup: " + popup }, world.Popups);
				Assert.Equal(new[] { "MatchCanceled" }, world.Events);
				// After the cancel, the client must also leave the matching server.
				world.Match.RunUntil(() => !world.Match.Joined);
			}
		}

		[Fact]
		public void AMatchingServerWithoutAnAddressFailsTheConnectAtOnce()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// An empty reply body carries no server address, so the connect fails with no time
				// passing.
				world.Was.Reply(WASPacket.WASAPI.GET_MATCH_SERVER_INFO, "{}");
				world.Start(BattleType.PVP_User);
				Game.RunUntil(() => world.Events.Count > 0);
				Assert.Equal(new[] { "InfoPopup: Net_Error_MS_CONNECT_FAIL" }, world.Popups);
				Assert.Equal(new[] { "MatchCanceled" }, world.Events);
			}
		}

		[Fact]
		public void ThePlayerCancelsTheSearchAndTheServersConfirmationEndsItQuietly()
		{
			using (BattleWorld world = new BattleWorld())
			{
				NetControllerBase controller = world.Start(BattleType.PVP_User);
				world.EnterAndRegister();
				// Cancelling only sends CancelMatchRequest; the server's answer is what ends the
				// search, with MatchCanceled and no popup.
				controller.Req_Cancel_MS_Match();
				Assert.Equal("CancelMatchRequest 7", world.Match.WaitFor("CancelMatchRequest"));
				world.Match.Send.Res_CancelMatchRequest(world.Match.Client, RmiContext.ReliableSend);

				world.Match.RunUntil(() => !world.Match.Joined);
				Assert.Equal(new[] { "MatchCanceled" }, world.Events);
				Assert.Empty(world.Popups);
			}
		}

		[Theory]
		[InlineData("unreachable", "InfoPopup: Net_Error_BS_CONNECT_FAIL")]
		[InlineData("opponent refused", null)]
		public void ABattleThatCannotBeJoinedIsCancelled(string failure, string popup)
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Start(BattleType.PVP_User);
				world.EnterAndRegister();
				if (failure == "unreachable")
				{
					// The unreachable case sends a complete match reply carrying an empty string
					// and zero, and expects the battle-server connect-fail popup.
					world.Match.Send.MatchReply(world.Match.Client, RmiContext.ReliableSend, BattleWorld.Me, BattleWorld.Rival, "room-1", (int)BattleType.PVP_User, "", 0, NET_CONST.MATCH_SERVER_MATCH_COMPLETE, 1000UL);
				}
				else
				{
					// The refused case answers the battle-user-info lookup with an error after the
					// client has joined the battle server. The battle is then cancelled with no
					// InfoPopup and no Join call.
					world.Was.Reply(WASPacket.WASAPI.GET_BATTLE_USER_INFO, "{\"error\":{\"errno\":7,\"type\":0,\"errmessage\":\"no user\"}}");
					world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "room-1", BattleType.PVP_User);
					world.Battle.RunUntil(() => world.Battle.Joined);
				}

				world.Battle.RunUntil(() => world.Events.Contains("BattleCanceled") && !world.Battle.Joined);
				Assert.Equal(popup == null ? new string[0] : new[] { popup }, world.Popups.FindAll(p => p.StartsWith("InfoPopup")));
				Assert.Empty(world.Battle.CallsOf("Join"));
			}
		}

		[Theory]
		[InlineData(0, false)]
		[InlineData(30, true)]
		public void TimeSpentWaitingInTheQueueDoesNotCountAgainstTheJoin(int secondsInQueue, bool joins)
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Start(BattleType.PVP_User);
				world.EnterAndRegister();
				// The game advances before the match arrives, and matchTime adds the queue seconds
				// to 1000. Only the 30-second case is expected to join; the 0 case ends on the
				// join-timeout popup.
				Game.Frames(30 * 30);
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "room-1", BattleType.PVP_User, matchTime: 1000UL + (ulong)secondsInQueue);

				world.Battle.RunUntil(() => world.Battle.CallsOf("Join").Count > 0 || world.Events.Contains("BattleCanceled"));
				Assert.Equal(joins, world.Battle.CallsOf("Join").Count == 1);
				Assert.Equal(joins, !world.Popups.Contains("InfoPopup: Net_Error_BS_JOIN_TIMEOUT"));
			}
		}

		[Fact]
		public void TheBattleServerCancellingTheBattleTellsThePlayerAndLeavesIt()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				// A cancel from the battle server must show its popup, raise BattleCanceled and
				// drop the connection.
				world.Battle.Send.CancelBattle(world.Battle.Client, RmiContext.ReliableSend, "room-1", 1);

				world.Battle.RunUntil(() => !world.Battle.Joined);
				Assert.Contains("InfoPopup: Net_Error_CANCEL_BATTLE", world.Popups);
				Assert.Contains("BattleCanceled", world.Events);
			}
		}

		[Theory]
		[InlineData(true, true)]
		[InlineData(false, false)]
		public void OnlyALostBattleServerConnectionWarnsOfAWeakSignal(bool serverDrops, bool warned)
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				// Only a server-side close should give the LEAVE_BATTLE_ME notification; quitting
				// through OnQuitDuel leaves without it. Five frames after leaving give the warning
				// time to show before the check.
				if (serverDrops)
					world.Battle.Server.CloseConnection(world.Battle.Client);
				else
					CEO.Instance.OnQuitDuel();

				world.Battle.RunUntil(() => !world.Battle.Joined);
				Game.Frames(5);
				Assert.Equal(warned, world.Popups.Contains("MessageNotificationPopup: LEAVE_BATTLE_ME"));
			}
		}

		[Fact]
		public void AResultThatArrivesWhileLoadingEndsTheBattleInsteadOfReadying()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.MatchToBattle();
				// A BattleEnd that arrives while loading sends no END_PVP at once. ReadyToGo then
				// reports the result for room-1 instead of readying. After the battle server
				// processes a frame, no Ready call must be seen.
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 1 });
				Game.Frames(5);
				Assert.Empty(world.Was.RequestsOf(WASPacket.WASAPI.END_PVP));

				GameManager.Instance.ReadyToGo();
				Assert.Equal("room-1", (string)world.WaitForRequest(WASPacket.WASAPI.END_PVP)["room_id"]);
				world.Battle.Server.FrameMove();
				Assert.Empty(world.Battle.CallsOf("Ready"));
			}
		}

		[Fact]
		public void AStoryMatchReplyThatIsNotCompleteIsRequestedAgain()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Start(BattleType.PVE_Story, new PVE_Story_BattleInfo { PVEBattleType = BattleType.PVE_Story, mapId = 40 });
				world.EnterAndRegister();
				// A story match reply given code 300 must make the client send a second
				// MatchRequest, staying on the matching server without joining the battle server.
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "story-room", BattleType.PVE_Story, code: 300);

				world.Match.RunUntil(() => world.Match.CallsOf("MatchRequest").Count == 2);
				Assert.True(world.Match.Joined);
				Assert.False(world.Battle.Joined);
			}
		}
	}
}
