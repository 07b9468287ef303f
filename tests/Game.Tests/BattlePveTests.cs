/*
 * Tests the player-versus-environment paths. For story and sponsor battles they follow the match
 * request, the web API start call, the battle join and ready, the wave end and the result report.
 * A sponsor play-count reset and the battle server's loading message are tested too. EndWave sends
 * a PVEEnd in which team 1 beats team 2, and both battle tests finish on it. The reset test builds
 * its own small state without BattleWorld.
 */
using MafiaPacket;
using Nettention.Proud;
using Xunit;

namespace Game.Tests
{
	public class BattlePveTests
	{
		static void EndWave(BattleWorld world)
		{
			world.Battle.Send.PVEEnd(world.Battle.Client, RmiContext.ReliableSend, new BattleEndInfo { winner_team_id = 1, loser_team_id = 2 });
		}

		[Fact]
		public void StoryEpisodeBattleStartsOnTheWebApiJoinsItsMapAndReportsTheStep()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// END_STORY_BATTLE is answered before the battle starts, with a result the test
				// later expects ScenarioManager to count as a win.
				world.Was.Reply(WASPacket.WASAPI.END_STORY_BATTLE, "{\"battle_result\":{\"result\":2}}");
				PVE_Story_BattleInfo story = new PVE_Story_BattleInfo { difficulty = 1, chapter = 2, spot = 3, step = 1, PVEBattleType = BattleType.PVE_Story, mapId = 40 };
				world.Start(BattleType.PVE_Story, story);
				world.EnterAndRegister();
				Assert.Equal("MatchRequest 7 1200 10 12", world.Match.CallsOf("MatchRequest")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "story-room", BattleType.PVE_Story);

				LitJson.JsonData start = world.WaitForRequest(WASPacket.WASAPI.START_STORY_BATTLE);
				// Difficulty, chapter, spot and step go to the start call in that order and must
				// come back unchanged in the end call.
				Assert.Equal("1 2 3 1", string.Join(" ", (int)start["story_difficulty"], (int)start["story_chapter"], (int)start["story_spot"], (int)start["story_step"]));
				Assert.Equal("Join story-room 7 0 PVE 40", world.Battle.WaitFor("Join"));
				GameManager.Instance.ReadyToGo();
				Assert.Equal("Ready story-room", world.Battle.WaitFor("Ready"));
				EndWave(world);

				LitJson.JsonData end = world.WaitForRequest(WASPacket.WASAPI.END_STORY_BATTLE);
				Assert.Equal("1 2 3 1", string.Join(" ", (int)end["story_difficulty"], (int)end["story_chapter"], (int)end["story_spot"], (int)end["story_step"]));
				// The result flag is awaited first so PlayWin is read only after the
				// END_STORY_BATTLE reply was handled.
				Game.RunUntil(() => GameManager.Instance.recievedGameResult);
				Assert.True(ScenarioManager.Instance.PlayWin);
			}
		}

		[Fact]
		public void SponsorBattleStartsForTheSponsorAndClearsItsBorrowedLoadoutAtTheEnd()
		{
			using (BattleWorld world = new BattleWorld())
			{
				world.Was.Reply(WASPacket.WASAPI.END_SPONSOR, "{\"battle_result\":{\"result\":2}}");
				// Guns are emptied before InitSponsorBattleUser fills the temporary battle user;
				// the end of the battle must clear TempBattleUserData back to null.
				LocalUserData.Instance.gun = new MasterData.WAS_GunInfo[0];
				MasterData.WASObject_SponsorInfo sponsor = new MasterData.WASObject_SponsorInfo { sponsor_idx = 5, map_id = 41 };
				LocalUserDataContainer.Instance.InitSponsorBattleUser(LocalUserData.Instance, sponsor);
				world.Start(BattleType.PVE_Sponsor, sponsor);
				world.EnterAndRegister();
				Assert.Equal("MatchRequest 7 1200 101 12", world.Match.CallsOf("MatchRequest")[0]);
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "sp-room", BattleType.PVE_Sponsor);

				// sponsor_idx 5 must reach both the start and end calls, and the Join carries the
				// PVE_SPONSOR type and map 41 from the sponsor info.
				Assert.Equal(5, (int)world.WaitForRequest(WASPacket.WASAPI.START_SPONSOR)["sponsor_idx"]);
				Assert.Equal("Join sp-room 7 0 PVE_SPONSOR 41", world.Battle.WaitFor("Join"));
				GameManager.Instance.ReadyToGo();
				Assert.Equal("Ready sp-room", world.Battle.WaitFor("Ready"));
				EndWave(world);

				Assert.Equal(5, (int)world.WaitForRequest(WASPacket.WASAPI.END_SPONSOR)["sponsor_idx"]);
				Game.RunUntil(() => LocalUserDataContainer.Instance.TempBattleUserData == null);
				Assert.True(NetworkRsvDataHolder.Instance.battleResult.IsWin);
			}
		}
	
		[Fact]
		public void MoreChancesResetsTheSponsorPlayCountAndTheSponsorViewShowsIt()
		{
			// State is set by hand: a reset game, a one-key localization table that formats as
			// {0}/{1}, an empty master table, a daily limit of 3 and 3 plays counted.
			Game.Reset();
			Localization.LoadCSV(System.Text.Encoding.UTF8.GetBytes("KEY,English\nLabel_Sponsor_Reward_Count,{0}/{1}\n"), true);
			MasterTable.Instance = Game.EmptyMasterTable();
			GlobalValue.Instance.sponsor_reward_count_per_day = 3;
			LocalUserData.Instance.sponsor_reward_count = 3;
			LocalUserData.Instance.sponsor = new[] { new MasterData.WASObject_SponsorInfo { sponsor_idx = 5, challenge_master_id = 1 } };
			using (WasServer server = new WasServer())
			{
				server.Reply(WASPacket.WASAPI.RESET_SPONSOR_REWARD_COUNT, "{\"sponsor_reward_count\":0}");
				SponsorInfo view = Prefab.Make<SponsorInfo>(active: true);
				// The label shows the limit minus the count: 3 of 3 used gives 0/3. Once the reset
				// reply sets the count to 0, it reads 3/3.
				Assert.Equal("0/3", view.labelPlayCount.text);

				Prefab.Make<SponsorBattleCell>().OnMoreChanceButton();
				Game.RunUntil(() => view.labelPlayCount.text == "3/3");

				// The button must cause exactly one reset request.
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.RESET_SPONSOR_REWARD_COUNT));
			}
		}

		[Fact]
		public void TheBattleServersStartLoadingLoadsTheMapSceneOfTheBattle()
		{
			using (BattleWorld world = new BattleWorld())
			{
				// The map row ties id 40 to the scene and path names checked below. The skill,
				// charging and emoji tables are emptied, and the CSV tables are loaded with
				// clinetMode off, before the battle starts.
				MasterTable.Instance.master_map = new[] { new MasterData.MasterMapInfo { ID = 40, SceneName = "Map_Harbor", PathName = "Path_Harbor", Spawn_TBattleWave_ID = "" } };
				MasterTable.Instance.master_skill = new MasterData.MasterSkill[0];
				MasterTable.Instance.master_skill_charging = new MasterData.MasterSkillCharging[0];
				MasterTable.Instance.master_emoji = new MasterData.MasterEmoji[0];
				CSVManager.Instance.clinetMode = false;
				CSVManager.Instance.LoadTables();
				CSVManager.Instance.LoadFromServer();
				world.Start(BattleType.PVE_Story, new PVE_Story_BattleInfo { PVEBattleType = BattleType.PVE_Story, mapId = 40 });
				world.EnterAndRegister();
				world.Match.Match(world.Battle, BattleWorld.Me, 0, "story-room", BattleType.PVE_Story);
				world.Battle.WaitFor("Join");

				world.Battle.Send.StartLoading(world.Battle.Client, RmiContext.ReliableSend, 1, BattleWorld.Me, new LoadingInfo { start_point = 2, battle_map_id = 40 }, new PlayerSpawnInfos(), new WaveInfo());
				// After StartLoading, start point 2 and map 40 from LoadingInfo must surface as
				// CEO's start point, the car path, the battle scene and the battle zone.
				Game.RunUntil(() => CEO.Instance.state == CEO.State.eBattle);

				Assert.Equal(2, CEO.Instance.startPoint);
				Assert.Equal("Path_Harbor", GameManager.Instance.willLoadCarPathName);
				Assert.Equal(SCENE_TYPE.SCENE_BATTLE, mfSceneManager.Instance.nowScene);
				Assert.Equal("Map_Harbor", mfSceneManager.Instance.sceneChangeData.loadSceneName);
				Assert.Equal(GAME_ZONE_TYPE.Battle, mfSceneManager.Instance.nextZone);
			}
		}
	}
}
