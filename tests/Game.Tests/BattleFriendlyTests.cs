using MafiaPacket;
using Nettention.Proud;
using Xunit;

namespace Game.Tests
{
	public class BattleFriendlyTests
	{
		[Fact]
		public void AcceptedFriendlyBattleAnswersTheRequesterAndPlaysOnTheFriendsMap()
		{
			using (BattleWorld world = new BattleWorld())
			{
				BattleChatServer chat = new BattleChatServer();
				chat.ConnectGame();
				world.Was.Reply(WASPacket.WASAPI.END_FRIENDLY_BATTLE, "{\"battle_result\":{\"result\":2}}");
				world.Start(BattleType.PVP_Friendlybattle, new FriendlyBattleInfo(555, false, 12, BattleWorld.Rival));

				world.EnterAndRegister("FriendlMatchRequest");
				Assert.Equal("FriendlMatchRequest 555 7 1200 9", world.Match.CallsOf("FriendlMatchRequest")[0]);
				Assert.Equal("Response_FriendlyBattle 8 0 555", chat.WaitFor("Response_FriendlyBattle"));
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "fr-room", BattleType.PVP_Friendlybattle);

				Assert.Equal(8, (int)world.WaitForRequest(WASPacket.WASAPI.GET_FRIENDLY_BATTLE_USER_INFO)["battle_account_idx"]);
				Assert.Equal("Join fr-room 7 8 PVP_FRIEND 12", world.Battle.WaitFor("Join"));
				GameManager.Instance.ReadyToGo();
				world.Battle.WaitFor("Ready");
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 2 });
				Assert.Equal("fr-room", (string)world.WaitForRequest(WASPacket.WASAPI.END_FRIENDLY_BATTLE)["room_id"]);
				Game.RunUntil(() => GameManager.Instance.recievedGameResult);
			}
		}

		[Fact]
		public void FamilyFriendlyBattleIsPostedToTheFamilyChatAndItsResultGoesBackThere()
		{
			using (BattleWorld world = new BattleWorld())
			{
				LocalUserData.Instance.family = new MasterData.WASObject_Family { family_idx = 60 };
				BattleChatServer chat = new BattleChatServer();
				chat.ConnectGame();
				world.Was.Reply(WASPacket.WASAPI.FAMILY_BATTLE_RESULT, "{\"family_chat\":{\"family_chat_idx\":901},\"battle_result\":{\"result\":2}}");
				world.Start(BattleType.PVP_FamilyBattle, new FamilyFriendlyBattleInfo(900, true, 14));

				world.EnterAndRegister("FriendlMatchRequest");
				Assert.Equal("FriendlMatchRequest 900 7 1200 8", world.Match.CallsOf("FriendlMatchRequest")[0]);
				Assert.Equal("WasUpdateDone 60 900", chat.WaitFor("WasUpdateDone"));
				world.Match.Match(world.Battle, BattleWorld.Me, BattleWorld.Rival, "fam-room", BattleType.PVP_FamilyBattle);

				Assert.Equal("Join fam-room 7 8 PVP_FAMILY_FRIEND 14", world.Battle.WaitFor("Join"));
				Assert.Equal(1, (int)world.WaitForRequest(WASPacket.WASAPI.START_PVP)["ai_battle"]);
				GameManager.Instance.ReadyToGo();
				world.Battle.WaitFor("Ready");
				world.Battle.Send.BattleEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 1 });

				Assert.Equal(900, (int)world.WaitForRequest(WASPacket.WASAPI.FAMILY_BATTLE_RESULT)["family_chat_idx"]);
				chat.RunUntil(() => chat.CallsOf("WasUpdateDone").Count == 2);
				Assert.Equal("WasUpdateDone 60 901", chat.CallsOf("WasUpdateDone")[1]);
			}
		}
	}
}
