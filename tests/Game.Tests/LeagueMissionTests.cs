/*
 * Tests for the league PvP mission panel. MissionPanel installs a single mission that pays 300
 * gold, sets a daily reward limit of 3 and queues a GET_LEAGUE_PVP_MISSION reply. It then
 * activates a BattleMissionInfo and settles so the panel has fetched its mission. Tests cover
 * claiming, the red dot, opening the panel after a battle, skipping, a failed fetch and the
 * cooldown timer.
 */
using System.Linq;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueMissionTests
	{
		/// <summary>
		/// done and need are progress toward the goal, and claimed is how many mission rewards were
		/// taken today.
		/// </summary>
		static string Mission(uint idx, uint done, uint need, uint claimed)
		{
			return "{\"league_pvp_mission_idx\":" + idx + ",\"league_pvp_mission_master_id\":1,\"league_pvp_mission_condition_master_id\":1,\"complete_count\":" + done + ",\"need_count\":" + need + ",\"reward_count\":" + claimed + "}";
		}

		static BattleMissionInfo MissionPanel(WasServer server, string mission)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_league_pvp_mission = new[] { new MasterLeaguePvPMission { ID = 1, ConditionID = 1, RewardType1 = (uint)DefsReward.RewardType.GOLD, RewardAmount = 300 } };
			master.master_league_pvp_mission_condition = new[] { new MasterLeaguePvPMissionCondition { ID = 1, LocalName = "Mission_Win" } };
			LeagueUi.Rewards.Add(DefsReward.RewardType.GOLD, 0).Into(master);
			// The count label shows rewards left out of this limit: with reward_count 1 it reads
			// "( 2/3 )" (3 - 1 = 2), and with 0 it reads "( 3/3 )".
			GlobalValue.Instance.league_pvp_mission_count_per_day = 3;
			server.Reply(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION, "{\"league_pvp_mission\":" + mission + "}");
			BattleMissionInfo panel = Prefab.Make<BattleMissionInfo>();
			Prefab.Choices(panel.statusSelector, 2);
			Prefab.Choices(panel.processingSelector, 2);
			panel.labelMissionCount.colors = new[] { UnityEngine.Color.gray, UnityEngine.Color.white };
			// Starts hidden, so the red-dot assertions only see what the panel itself turns on.
			panel.objectRedDot.SetActive(false);
			panel.gameObject.SetActive(true);
			Game.Settle();
			return panel;
		}

		[Fact]
		public void ClaimingACompletedMissionShowsItsRewardAndThenTheNextMission()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// 5 of 5 done and none claimed, so the red dot is on.
				BattleMissionInfo panel = MissionPanel(server, Mission(1, 5, 5, 0));
				Assert.True(panel.objectRedDot.activeSelf);
				// The reply replaces the mission with mission 2 at 0/3 and reward_count 1.
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION_REWARD, "{\"league_pvp_mission\":" + Mission(2, 0, 3, 1) + ",\"league_pvp_mission_rewards\":[{\"type1\":2,\"type2\":0,\"amount\":300}]}");

				panel.OnClickGetReward();
				Game.RunUntil(() => ui.DataOf("NotificationPopup") != null);

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION_REWARD));
				NotificationRewardData shown = (NotificationRewardData)ui.DataOf("NotificationPopup");
				Assert.Equal(300u, shown.notificationData.Single().amount);
				Assert.Equal(2u, LocalUserData.Instance.league_pvp_mission.league_pvp_mission_idx);
				Assert.Equal("( 2/3 )", panel.labelMissionCount.Label.text);
				Assert.Equal(0, panel.processingSelector.SelectedIndex);
				// The new mission has 0 done, so progress is back to 0.
				Assert.Equal(0f, panel.progressMission.value);
				Assert.False(panel.objectRedDot.activeSelf);
			}
		}

		/// <summary>
		/// Case 1: 4 of 5 is not complete. Case 2: complete, but 3 claimed equals the daily limit
		/// of 3. Neither case shows the dot.
		/// </summary>
		[Theory]
		[InlineData(4u, 5u, 0u, false)]
		[InlineData(5u, 5u, 3u, false)]
		public void TheRedDotShowsOnlyForACompletedMissionWhileRewardsAreLeftToday(uint done, uint need, uint claimed, bool dot)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				BattleMissionInfo panel = MissionPanel(server, Mission(1, done, need, claimed));

				Assert.Equal(dot, panel.objectRedDot.activeSelf);
			}
		}

		[Theory]
		[InlineData(7u, 2u, true)]
		[InlineData(7u, 1u, false)]
		[InlineData(8u, 2u, false)]
		public void ThePanelOpensByItselfAfterABattleOnlyWhenTheSameMissionProgressed(uint idxAfter, uint doneAfter, bool opens)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// Mission 7 starts at 1 of 3, before the battle.
				BattleMissionInfo panel = MissionPanel(server, Mission(7, 1, 3, 0));
				// Marks a battle start, so the next activation of the panel is treated as a return
				// from battle.
				RadioStation.StartBattleLoading();
				panel.gameObject.SetActive(false);
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION, "{\"league_pvp_mission\":" + Mission(idxAfter, doneAfter, 3, 0) + "}");

				panel.gameObject.SetActive(true);
				// Sixty frames give the fetch and any automatic opening time to finish.
				Game.Settle(60);

				// Only the same mission 7 rising from 1 to 2 opens the panel. A lower count or
				// another mission index leaves it closed. When it opens, progress is 2/3.
				Assert.Equal(opens, panel.objectUIRoot.activeSelf);
				if (opens)
					Assert.Equal(2f / 3f, panel.progressMission.value, 3);
			}
		}

		[Fact]
		public void SkippingAMissionAsksFirstAndThenShowsTheNewMission()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				BattleMissionInfo panel = MissionPanel(server, Mission(1, 1, 5, 0));
				server.Reply(WASPacket.WASAPI.GIVE_UP_LEAGUE_PVP_MISSION, "{\"league_pvp_mission\":" + Mission(2, 0, 4, 0) + "}");

				panel.OnClickSkipMission();
				Game.RunUntil(() => ui.LastInfo != null);
				Assert.Equal("Label_Battle_Mission_Skip_Confirm", ui.LastInfo.infoText);
				// The confirmation comes first, and no give-up request goes out until OK is
				// pressed.
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.GIVE_UP_LEAGUE_PVP_MISSION));
				ui.LastInfo.btn1CallBack();
				Game.Settle();

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GIVE_UP_LEAGUE_PVP_MISSION));
				Assert.Equal(2u, LocalUserData.Instance.league_pvp_mission.league_pvp_mission_idx);
				Assert.Equal(0f, panel.progressMission.value);
				// The new mission has reward_count 0, so all 3 of 3 rewards are left.
				Assert.Equal("( 3/3 )", panel.labelMissionCount.Label.text);
			}
		}

		[Fact]
		public void AMissionTheServerCannotGiveHidesThePanelAndTheToggleAsksAgain()
		{
			Game.Reset();
			using (Popups ui = new Popups())
			{
				BattleMissionInfo panel;
				// The fake server is disposed after the first fetch, so the fetch on the next
				// activation gets no reply.
				using (WasServer server = new WasServer())
					panel = MissionPanel(server, Mission(1, 1, 5, 0));
				panel.gameObject.SetActive(false);

				panel.gameObject.SetActive(true);
				Game.RunUntil(() => ui.Info("Info_Msg_WaitForServer") != null);
				// With no reply, the wait-for-server info appears and the panel root stays hidden.
				Assert.False(panel.objectUIRoot.activeSelf);
				using (WasServer server = new WasServer())
				{
					server.Reply(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION, "{\"league_pvp_mission\":" + Mission(1, 1, 5, 0) + "}");
					// With a server back, the toggle sends exactly one new mission request.
					panel.ToggleBattleMission();
					Game.Settle();

					Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION));
				}
			}
		}

		[Theory]
		[InlineData(2u, false)]
		[InlineData(3u, true)]
		public void TheMissionTimerRunsOnlyOnceTodaysRewardsAreUsedUp(uint claimed, bool shown)
		{
			Game.Reset();
			GlobalValue.Instance.league_pvp_mission_count_per_day = 3;
			LocalUserData.Instance.league_pvp_mission = new WasObject_LeagueBattleMission { reward_count = claimed };
			// The timer is wired to a fresh mission panel, and activating it below is what shows
			// or hides its timer.
			BattleMissionCoolTime cooltime = Prefab.Make<BattleMissionCoolTime>(null, false, c => c.battleMission = Prefab.Make<BattleMissionInfo>());

			cooltime.gameObject.SetActive(true);

			Assert.Equal(shown, cooltime.cooltimer.gameObject.activeSelf);
		}
	}
}
