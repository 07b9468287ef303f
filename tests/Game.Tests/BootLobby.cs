/*
 * LoggedInWithLastLobbyVisit starts the boot world, applies settings, empties the master table and
 * sets the time of the last lobby visit. ShowNoticeBoardUntilTheLobby runs the game until the
 * lobby zone is reached and the web API is idle. Any lobby-count request has therefore been sent
 * before the tests count them.
 */
using System;
using Singleton;
using Xunit;

namespace Game.Tests
{
	/// <summary>From the notice board into the lobby, with the once-a-day lobby visit.</summary>
	public class BootLobby
	{
		static void LoggedInWithLastLobbyVisit(DateTime lastVisit)
		{
			BootWorld.Begin();
			Singleton<CEO>.Instance.UpdateSetting();
			Game.EmptyMasterTable();
			Singleton<LocalUserData>.Instance.lobby_count_datetime = lastVisit;
		}

		static void ShowNoticeBoardUntilTheLobby()
		{
			Singleton<mfSceneManager>.Instance.ShowNoticeBoard();
			Game.RunUntil(() => Singleton<mfSceneManager>.Instance.NowZone == GAME_ZONE_TYPE.Lobby && Game.WasIdle());
		}

		[Fact]
		public void NoticeBoardClosesIntoTheLobbyAndCountsTheFirstVisitOfTheDay()
		{
			LoggedInWithLastLobbyVisit(Util.GetServerTime().AddDays(-1));
			using (WasServer server = new WasServer())
			{
				ShowNoticeBoardUntilTheLobby();

				Assert.NotNull(BootWorld.Opened<LobbyMenuPopup>());
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.INCREASE_LOBBY_COUNT));
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void LobbyVisitIsCountedOncePerServerDay(bool sameDayLastYear)
		{
			DateTime now = Util.GetServerTime();
			// The true case builds the same day-of-year one year back: 1 January of last year plus
			// DayOfYear-1 days, so day 45 gives 14 February. That must count as a new day; the
			// current server time must not.
			LoggedInWithLastLobbyVisit(sameDayLastYear ? new DateTime(now.Year - 1, 1, 1).AddDays(now.DayOfYear - 1) : now);
			using (WasServer server = new WasServer())
			{
				ShowNoticeBoardUntilTheLobby();

				Assert.Equal(sameDayLastYear ? 1 : 0, server.RequestsOf(WASPacket.WASAPI.INCREASE_LOBBY_COUNT).Count);
			}
		}
	}
}
