/*
 * Tests for the league ranking popup, the hall of fame popup, the season countdown and the
 * last-season check, each run against a scripted WasServer and a Popups screen. League() sets up
 * one league with ID 1 and a local player with account 9001 in season 7. LeaguePopupOn stores the
 * tab to open with, prepares the popup's prefab parts and opens it. Each test then drives frames
 * with Game.RunUntil or Game.Settle and checks which rows are shown, which server requests were
 * sent and which popups appeared. Every test calls Game.Reset first.
 */
using System;
using System.Linq;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueRankingTests
	{
		/// <summary>
		/// Tab indexes of the league popup's selector: MyLeague is 0, LocalLeague is 1 and
		/// AllLeague is 2. They are stored under "LastLeagueRankList" and compared with the
		/// selector's SelectedIndex.
		/// </summary>
		const int MyLeague = 0, LocalLeague = 1, AllLeague = 2;

		/// <summary>
		/// Builds one ranking row as JSON text with league 1, so it matches League(). Fame falls as
		/// rank rises: rank 1 gives 1999 and rank 2 gives 1998. Account 9001 marks the local
		/// player's own row.
		/// </summary>
		static string Rank(ulong account, string name, uint rank)
		{
			return "{\"account_idx\":" + account + ",\"user_nickname\":\"" + name + "\",\"league_group_rank\":" + rank + ",\"user_fame\":" + (2000 - rank) + ",\"league_master_id\":1}";
		}

		/// <summary>
		/// The master table holds a single league, ID 1, and the local league record places account
		/// 9001 in that league in season 7. The hall-of-fame and last-season tests compare season
		/// numbers against this 7.
		/// </summary>
		static void League()
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_league = new[] { new MasterLeagueInfo { ID = 1, Name = "League_1", Icon = "mark_1", RelegateFame = 10 } };
			LocalUserData.Instance.account_idx = 9001;
			LocalUserData.Instance.league = new WASObjectLeague { league_master_id = 1, season = 7, account_idx = 9001 };
		}

		/// <summary>
		/// The tab is saved before the popup opens, so the popup starts on that tab. The insignia
		/// steps and the three selector choices must be in place on the prefab before
		/// PopupManager.Open builds it.
		/// </summary>
		static LeaguePopup LeaguePopupOn(Popups ui, int tab)
		{
			League();
			GameDataManager.SaveGameData("LastLeagueRankList", tab, false);
			LeaguePopup popup = ui.Popup<LeaguePopup>();
			Insignia(popup.leagueMark);
			Insignia(popup.leagueRankingGrid.objectMyRank.spriteLeagueMark);
			// The ranking cells get a step as well, because each row draws a league mark.
			Insignia(Prefab.Cells<LeagueRankingGridCell>(popup.leagueRankingGrid).rankingUI.spriteLeagueMark);
			Prefab.Choices(popup.leagueObjectSelector, 3);
			PopupManager.Open<LeaguePopup>();
			Game.RunUntil(() => ui.Opened<LeaguePopup>() != null);
			return ui.Opened<LeaguePopup>();
		}

		/// <summary>
		/// Adds a single insignia step at 1000 points. A win count of 1500 later lies above every
		/// step.
		/// </summary>
		static void Insignia(LeagueInsigniaCreator mark)
		{
			mark.InsigniaPrefab.FormatList.Add(new LeagueInsigniaData { InsigniaPoint = 1000 });
		}

		static string[] Shown(LeaguePopup popup)
		{
			// Only active cells count, in grid order, so a row left hidden after a shorter list
			// does not appear in the result.
			return popup.leagueRankingGrid.cellList.Where(c => c.gameObject.activeSelf).Select(c => ((LeagueRankingGridCell)c).rankingUI.labelName.text).ToArray();
		}

		[Fact]
		public void TheLeaguePopupOpensOnMyGroupAndListsItsRankingWithMyRowMarked()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// Three rows, with the local player (9001) second.
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK, "{\"league_group_ranking\":{\"league_group_idx\":3,\"ranking\":[" + Rank(5, "Don", 1) + "," + Rank(9001, "Me", 2) + "," + Rank(6, "Capo", 3) + "]}}");

				LeaguePopup popup = LeaguePopupOn(ui, MyLeague);
				Game.RunUntil(() => Shown(popup).Length == 3);

				Assert.Equal(new[] { "Don", "Me", "Capo" }, Shown(popup));
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK));
				Assert.Equal(MyLeague, popup.leagueObjectSelector.SelectedIndex);
				Assert.False(popup.leagueSeasonInfo.gameObject.activeSelf);
				Assert.False(popup.objectLoadingIndicator.activeSelf);
				// Cell 1 holds "Me", so it must show the own-row frame in place of the plain
				// frame.
				LeagueRankingGridCell mine = (LeagueRankingGridCell)popup.leagueRankingGrid.cellList[1];
				Assert.True(mine.objectMyFrame.activeSelf);
				Assert.False(mine.objectFrame.activeSelf);
			}
		}

		[Fact]
		public void ATabShownWithinThirtySecondsReusesItsListAndTheChosenTabIsRemembered()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK, "{\"league_group_ranking\":{\"league_group_idx\":3,\"ranking\":[" + Rank(9001, "Me", 1) + "]}}");
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_TOP_RANK, "{\"league_top_ranking\":[" + Rank(5, "Don", 1) + "]}");
				LeaguePopup popup = LeaguePopupOn(ui, MyLeague);
				Game.RunUntil(() => Shown(popup).SequenceEqual(new[] { "Me" }));

				// Advances 20 * 30 = 600 frames. That stays inside the reuse window that the 31 *
				// 30 = 930 frames below go past.
				Game.Frames(20 * 30);
				popup.OnSelectAllLeague();
				// The chosen tab is saved as soon as it is selected, before its list arrives.
				Assert.Equal(AllLeague, (int)GameDataManager.LoadGameData("LastLeagueRankList", false));
				Game.RunUntil(() => Shown(popup).SequenceEqual(new[] { "Don" }));
				// Season info shows on the all-league tab, while the first test finds it hidden on
				// the my-group tab.
				Assert.True(popup.leagueSeasonInfo.gameObject.activeSelf);
				popup.OnSelectMyLeague();
				Game.RunUntil(() => Shown(popup).SequenceEqual(new[] { "Me" }));
				// Going back to my group within the window shows "Me" again without a second
				// GET_LEAGUE_MY_GROUP_RANK request.
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK));

				// After 930 more frames the saved list is too old, and selecting the tab fetches
				// it again, which brings the count to 2.
				Game.Frames(31 * 30);
				popup.OnSelectMyLeague();
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK).Count == 2);
			}
		}

		[Fact]
		public void ARankingTheServerCannotGiveShowsWaitForServerAndItsOkClosesThePopup()
		{
			Game.Reset();
			using (Popups ui = new Popups())
			{
				// A server created and disposed at once means no WasServer is running when the
				// popup asks for the local ranking.
				new WasServer().Dispose();
				LeaguePopupOn(ui, LocalLeague);
				Game.RunUntil(() => ui.Info("Info_Msg_WaitForServer") != null);

				ui.Info("Info_Msg_WaitForServer").btn1CallBack();
				Game.RunUntil(() => ui.Opened<LeaguePopup>() == null);
			}
		}

		[Fact]
		public void ARankingThatArrivesAfterItsTabWasLeftDoesNotReplaceTheShownTab()
		{
			Game.Reset();
			using (System.Threading.ManualResetEventSlim late = new System.Threading.ManualResetEventSlim())
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// The top-ranking reply blocks until late is set, for at most 5000 ms. This keeps
				// the all-league answer pending while the tab changes.
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_TOP_RANK, request => { late.Wait(5000); return "{\"league_top_ranking\":[" + Rank(5, "Don", 1) + "]}"; });
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK, "{\"league_group_ranking\":{\"league_group_idx\":3,\"ranking\":[" + Rank(9001, "Me", 1) + "]}}");
				LeaguePopup popup = LeaguePopupOn(ui, AllLeague);
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_TOP_RANK).Count == 1);

				popup.OnSelectMyLeague();
				Game.RunUntil(() => Shown(popup).SequenceEqual(new[] { "Me" }));
				// The held all-league reply is let through only after the my-group list is on
				// screen. Settle then gives it time to arrive.
				late.Set();
				Game.Settle();

				Assert.Equal(new[] { "Me" }, Shown(popup));
			}
		}

		[Fact]
		public void MyGroupRankingIsShownForAWinCountAboveTheHighestInsigniaStep()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_MY_GROUP_RANK, "{\"league_group_ranking\":{\"league_group_idx\":3,\"ranking\":[" + Rank(5, "Don", 1) + "," + Rank(9001, "Me", 2) + "]}}");
				LeaguePopup popup = LeaguePopupOn(ui, LocalLeague);
				// Set after the popup opens and before the tab switch, so the mark is drawn with
				// 1500 wins against the single 1000-point step.
				LocalUserData.Instance.league.godfather_win_count = 1500;

				popup.OnSelectMyLeague();
				Game.RunUntil(() => Shown(popup).Length == 2);

				Assert.Equal(new[] { "Don", "Me" }, Shown(popup));
				Assert.True(popup.leagueMark.gameObject.activeSelf);
			}
		}

		/// <summary>
		/// Builds one hall-of-fame season whose entries are ranked 1, 2, 3… in argument order, all
		/// with fame 900.
		/// </summary>
		static string Season(uint season, params string[] names)
		{
			return "{\"season\":" + season + ",\"season_top_ranking\":[" + string.Join(",", names.Select((n, i) => "{\"user_nickname\":\"" + n + "\",\"user_rank\":" + (i + 1) + ",\"user_fame\":900}")) + "]}";
		}

		static string[] Shown(LeagueHallOfFamePopup popup)
		{
			// GetComponentsInChildren skips inactive children by default, so only displayed cells
			// are counted.
			return popup.gridHallOfFame.GetComponentsInChildren<LeagueHallOfFameGridCell>().Select(c => c.labelName.text).ToArray();
		}

		static void HallOfFame(Popups ui)
		{
			// The grid gets a UITable, and its cell templates are detached, so the templates are
			// not among the children that Shown reads.
			LeagueHallOfFameGrid grid = ui.Popup<LeagueHallOfFamePopup>().gridHallOfFame;
			grid.gameObject.AddComponent<UITable>();
			grid.prefabCell.transform.parent = null;
			grid.prefabTopCell.transform.parent = null;
		}

		static LeagueHallOfFamePopup OpenHallOfFame(Popups ui)
		{
			PopupManager.Open<LeagueHallOfFamePopup>();
			Game.RunUntil(() => ui.Opened<LeagueHallOfFamePopup>() != null);
			return ui.Opened<LeagueHallOfFamePopup>();
		}

		[Fact]
		public void TheHallOfFameShowsTheLatestSeasonFirstAndPagesBack()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				League();
				HallOfFame(ui);
				// Season 5 is sent before season 6, so showing "New" first proves the popup orders
				// by season and not by arrival.
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_HALL_OF_FAME, "{\"league_hall_of_fame\":[" + Season(5, "Old1", "Old2") + "," + Season(6, "New1", "New2", "New3") + "]}");

				LeagueHallOfFamePopup popup = OpenHallOfFame(ui);
				Game.RunUntil(() => Shown(popup).Length == 3);

				Assert.Equal(new[] { "New1", "New2", "New3" }, Shown(popup));
				// At the newest season only paging left to older seasons is enabled. At the oldest
				// season the reverse holds.
				Assert.True(popup.buttonLeft.isEnabled);
				Assert.False(popup.buttonRight.isEnabled);
				popup.OnClickLeftButton();
				Assert.Equal(new[] { "Old1", "Old2" }, Shown(popup));
				Assert.False(popup.buttonLeft.isEnabled);
				Assert.True(popup.buttonRight.isEnabled);
			}
		}

		[Theory]
		[InlineData(6u, 1)]
		[InlineData(5u, 2)]
		public void TheHallOfFameIsFetchedAgainOnlyWhenItLacksTheLastSeason(uint newestSeason, int fetches)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				League();
				HallOfFame(ui);
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_HALL_OF_FAME, "{\"league_hall_of_fame\":[" + Season(newestSeason, "Top") + "]}");
				LeagueHallOfFamePopup popup = OpenHallOfFame(ui);
				Game.RunUntil(() => Shown(popup).Length == 1);
				popup.Close();
				Game.RunUntil(() => !popup.gameObject.activeSelf);

				OpenHallOfFame(ui);
				Game.Settle();

				Assert.Equal(fetches, server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_HALL_OF_FAME).Count);
				Assert.Equal(new[] { "Top" }, Shown(ui.Opened<LeagueHallOfFamePopup>()));
			}
		}

		[Theory]
		[InlineData(48, true)]
		[InlineData(-1, false)]
		public void TheSeasonEndIsCountedDownOnlyWhileTheSeasonRuns(int hoursLeft, bool shown)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			{
				League();
				// The season began 20 days ago and ends hoursLeft from server time. 48 means it
				// still runs; -1 means it ended an hour ago.
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_SCHEDULE, "{\"league_schedule\":{\"season\":7,\"start_datetime\":\"" + LeagueUi.ServerTime(Util.GetServerTime().AddDays(-20)) + "\",\"end_datetime\":\"" + LeagueUi.ServerTime(Util.GetServerTime().AddHours(hoursLeft)) + "\"}}");
				LeagueSeasonInfo info = Prefab.Make<LeagueSeasonInfo>();
				// The label starts in the opposite state, so the wait below ends only once the
				// info itself has set it.
				info.labelSeasonEnd.gameObject.SetActive(!shown);

				info.gameObject.SetActive(true);
				Game.RunUntil(() => info.labelSeasonEnd.gameObject.activeSelf == shown);

				Assert.Equal("7", info.labelSeason.text);
			}
		}

		[Theory]
		[InlineData(7u, 5u, 0u, false, false)]
		[InlineData(6u, 0u, 0u, true, false)]
		[InlineData(6u, 5u, 1u, true, false)]
		[InlineData(6u, 5u, 0u, true, true)]
		public void ALastSeasonResultIsAnnouncedOncePerSeasonForPlayersWithAnUnclaimedReward(uint savedSeason, uint played, uint claimed, bool asks, bool announced)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				League();
				DefsLeague.LeagueRewardSaveData saved = new DefsLeague.LeagueRewardSaveData();
				// The save is keyed by account, and 9001 is the local player.
				saved.saveDic[9001] = savedSeason;
				GameDataManager.SaveGameData("LeagueStart", saved, false);
				server.Reply(WASPacket.WASAPI.GET_LEAGUE_LAST_SEASON, "{\"last_season\":{\"season\":6,\"account_idx\":9001,\"league_master_id\":1,\"play_count\":" + played + ",\"get_reward\":" + claimed + ",\"rank\":4}}");
				CheckSeasonStart check = Prefab.Make<CheckSeasonStart>(null, true);

				check.CheckLeagueStart();
				Game.Settle();

				Assert.Equal(asks, server.RequestsOf(WASPacket.WASAPI.GET_LEAGUE_LAST_SEASON).Count == 1);
				Assert.Equal(announced, ui.DataOf("NotificationPopup") is NotificationLeagueStart);
			}
		}
	}
}
