/*
 * Tests for the attendance (daily login reward) calendar. Helpers build attendance records as JSON
 * and parse them into LocalUserData.login_reward. Master schedule rows each get four days of gold,
 * and a calendar prefab is registered under the schedule's asset bundle and prefab name. Most
 * tests open the popup through MoneyBar and answer its request from the WasServer fake, while one
 * calls Init on a bare calendar instead.
 */
using System;
using System.Linq;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueDailyRewardTests
	{
		/// <summary>
		/// Builds one attendance record: current_day is the last day already claimed, and lastClaim
		/// passes through LeagueUi.ServerTime so the client parses it the same way it parses server
		/// dates.
		/// </summary>
		static string Attendance(uint schedule, uint day, DateTime lastClaim, uint maxDay = 7)
		{
			return "{\"login_reward_schedule_master_id\":" + schedule + ",\"current_day\":" + day + ",\"max_day\":" + maxDay + ",\"last_reward_get_datetime\":\"" + LeagueUi.ServerTime(lastClaim) + "\"}";
		}

		static void HaveAttendance(params string[] books)
		{
			// Overwrites the whole login_reward array, so every record a test needs must go in one
			// call.
			LocalUserData.Instance.login_reward = LitJson.JsonMapper.ToObject<WASObject_LoginReward[]>("[" + string.Join(",", books) + "]");
		}

		static MasterLoginRewardSchedule Schedule(uint id, DateTime start, DateTime end)
		{
			return new MasterLoginRewardSchedule { ID = id, Name = "Attendance_" + id, StartDate = start, EndDate = end, Prefab_AssetBundle = "daily", Prefab_Name = "calendar" };
		}

		static DailyRewardPrefab Calendar(params MasterLoginRewardSchedule[] schedules)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_login_reward_schedule = schedules;
			// Every schedule gets days 1 to 4, each paying d*100 gold, so day 3 pays 300, matching
			// the canned server reply in the first test.
			master.master_login_reward = schedules.SelectMany(s => Enumerable.Range(1, 4).Select(d => new MasterLoginReward { ScheduleID = s.ID, Day = (uint)d, RewardType1 = (uint)DefsReward.RewardType.GOLD, Amount = (uint)d * 100 })).ToArray();
			LeagueUi.Rewards.Add(DefsReward.RewardType.GOLD, 0).Into(master);
			DailyRewardPrefab calendar = Prefab.Make<DailyRewardPrefab>();
			DailyRewardCardCell card = Prefab.Cells<DailyRewardCardCell>(calendar.dailyRewardGrid, c => c.dailyRewardPrefab = calendar);
			// Two states: index 0 for not yet received and 1 for received, which the assertions on
			// SelectedIndex rely on.
			Prefab.Choices(card.receivedSelector, 2);
			// Registered under the same "daily"/"calendar" names that Schedule puts in
			// Prefab_AssetBundle and Prefab_Name, so the popup finds this calendar for every
			// schedule.
			LeagueUi.Asset("daily", "calendar", calendar.gameObject);
			return calendar;
		}

		static DailyRewardCardCell[] Days(DailyRewardPrefab calendar)
		{
			return calendar.dailyRewardGrid.cellList.Cast<DailyRewardCardCell>().ToArray();
		}

		static DailyRewardPopup OpenDailyReward(Popups ui)
		{
			DailyRewardPopup template = ui.Popup<DailyRewardPopup>();
			Prefab.Cells<DailyRewardEventCell>(template.gridEventButtons, c => c.dailyRewardPopup = template);
			Prefab.Make<MoneyBar>().OpenDailyReward();
			Game.RunUntil(() => ui.Opened<DailyRewardPopup>() != null);
			// Three more frames after the popup appears, before callers inspect its grids.
			Game.Frames(3);
			return ui.Opened<DailyRewardPopup>();
		}

		[Fact]
		public void ClaimingTodaysDaySendsTheScheduleRevealsTheRewardAndMarksTheDay()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				DateTime now = Util.GetServerTime();
				Calendar(Schedule(1, now.AddDays(-10), GlobalValue.Instance.MaxDateTime));
				// Day 2 was claimed yesterday, so day 3 (card index 2) is the only touchable card,
				// as checked below.
				HaveAttendance(Attendance(1, 2, now.AddDays(-1)));
				// Canned claim reply advancing schedule 1 to day 3 and granting an amount of 300.
				server.Reply(WASPacket.WASAPI.GET_LOGIN_REWARD_ITEM, "{\"login_reward\":[" + Attendance(1, 3, now) + "],\"login_reward_rewards\":[{\"type1\":2,\"type2\":0,\"amount\":300}]}");
				DailyRewardPopup popup = OpenDailyReward(ui);
				DailyRewardPrefab shown = popup.prefabPivot.GetComponentInChildren<DailyRewardPrefab>();
				Assert.Equal(new[] { false, false, true, false }, Days(shown).Select(d => d.objectTouch.activeSelf));
				DailyRewardEventCell tab = (DailyRewardEventCell)popup.gridEventButtons.cellList.Single();
				Assert.True(tab.objectRewardIndicator.activeSelf);

				Days(shown)[2].OnRewardClick();
				Game.RunUntil(() => ui.DataOf("GachaPopup") != null);
				Game.Frames(2);

				Assert.Equal(1, (int)server.RequestsOf(WASPacket.WASAPI.GET_LOGIN_REWARD_ITEM).Single()["login_reward_schedule_master_id"]);
				Assert.Equal(300u, ((GachaPopupData[])ui.DataOf("GachaPopup")).Single().gachaRewards.Single().amount);
				Assert.Equal(3u, LocalUserData.Instance.GetLoginReward(1).current_day);
				// Days 1 to 3 now show as received and day 4 does not.
				Assert.Equal(new[] { 1, 1, 1, 0 }, Days(shown).Select(d => d.receivedSelector.SelectedIndex));
				Assert.DoesNotContain(Days(shown), d => d.objectTouch.activeSelf);
				Assert.False(tab.objectRewardIndicator.activeSelf);
			}
		}

		/// <summary>
		/// Case 1: day 2 was claimed today, so nothing is touchable until the next server day. Case
		/// 2: yesterday's claim reached day 4 of max 4, so nothing is left. In both cases touchable
		/// is -1, the FindIndex result for no match.
		/// </summary>
		[Theory]
		[InlineData(2u, 0, 7u, -1)]
		[InlineData(4u, -1, 4u, -1)]
		public void OnlyTheDayAfterTheLastClaimedCanBeTakenAndOnlyOncePerServerDay(uint currentDay, int lastClaimDays, uint maxDay, int touchable)
		{
			Game.Reset();
			DateTime now = Util.GetServerTime();
			DailyRewardPrefab template = Calendar(Schedule(1, now.AddDays(-10), GlobalValue.Instance.MaxDateTime));
			HaveAttendance(Attendance(1, currentDay, now.AddDays(lastClaimDays), maxDay));
			template.gameObject.SetActive(true);

			template.Init(1);

			DailyRewardCardCell[] days = Days(template);
			Assert.Equal(touchable, Array.FindIndex(days, d => d.objectTouch.activeSelf));
			Assert.Equal(Enumerable.Range(1, 4).Select(d => d <= currentDay ? 1 : 0), days.Select(d => d.receivedSelector.SelectedIndex));
			// The next-reward label shows exactly when no card is touchable.
			Assert.Equal(touchable < 0, template.labelNextReward.gameObject.activeSelf);
		}

		[Fact]
		public void OnlyAttendanceBooksStillRunningGetATab()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				DateTime now = Util.GetServerTime();
				DateTime max = GlobalValue.Instance.MaxDateTime;
				// Schedules 1 and 2 run without end, 3 runs from three days ago to three days
				// ahead, and 4 ended yesterday.
				Calendar(Schedule(1, now.AddDays(-10), max), Schedule(2, now.AddDays(-10), max), Schedule(3, now.AddDays(-3), now.AddDays(3)), Schedule(4, now.AddDays(-10), now.AddDays(-1)));
				// Only tabs 1 and 3 are expected. Book 2 is at day 7 of 7 and is dropped, while
				// book 3, also at day 7, keeps its tab because its dated schedule still runs. Book
				// 4's schedule has ended, and book 5 has no schedule row.
				HaveAttendance(Attendance(1, 2, now.AddDays(-1)), Attendance(2, 7, now.AddDays(-1)), Attendance(3, 7, now.AddDays(-1)), Attendance(4, 1, now.AddDays(-1)), Attendance(5, 1, now.AddDays(-1)));

				DailyRewardPopup popup = OpenDailyReward(ui);

				Assert.Equal(new uint[] { 1, 3 }, popup.gridEventButtons.cellList.Select(c => ((DailyRewardEventCell)c).ScheduleID));
			}
		}
	}
}
