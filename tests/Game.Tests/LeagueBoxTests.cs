/*
 * Tests the league PvP box slot: starting, opening, opening now for gems, upgrading, error replies
 * and the ad upgrade. It also tests the free box, gold box and star box. Box forms the JSON for
 * box 71 in slot 1 with a status, an openable time and a grade, and HaveBox loads it into
 * LocalUserData. BoxSlots builds one box row (grade 2, 3600 s cooltime, upgrade price 30), its
 * reward and gacha model, a count of 4 slots and a gem rate, registers the info popup and
 * activates the slot grid. Cell reads slot 1's cell. Gacha reads the single GachaPopup data, or
 * null before that popup opens.
 */
using System;
using System.Linq;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueBoxTests
	{
		/// <summary>
		/// The one slot in use. Cell reads index Slot - 1, so slot 1 is the first cell.
		/// </summary>
		const uint Slot = 1;
		const uint BoxIdx = 71;

		static string Box(uint status, DateTime openable, uint grade = 2)
		{
			// Tests use status 0 for a box not yet started and 1 for a started one. With status 1,
			// a past openable time makes the box ready. The time is formatted by
			// LeagueUi.ServerTime.
			return "{\"league_pvp_box_idx\":" + BoxIdx + ",\"league_pvp_box_slot\":" + Slot + ",\"league_pvp_box_grade\":" + grade + ",\"league_pvp_box_master_id\":2,\"league_pvp_box_status\":" + status + ",\"league_pvp_box_openable_datetime\":\"" + LeagueUi.ServerTime(openable) + "\"}";
		}

		static void HaveBox(uint status, DateTime openable, uint grade = 2)
		{
			LocalUserData.Instance.league_pvp_box = LitJson.JsonMapper.ToObject<WasObject_LeaguePvPBox[]>("[" + Box(status, openable, grade) + "]");
		}

		static PvPBoxSlot BoxSlots(Popups ui)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_league_pvp_box = new[] { new MasterLeaguePvPBox { ID = 2, LeagueID = 1, Grade = 2, Cooltime = 3600, UpgradePrice = 30 } };
			master.master_league = new[] { new MasterLeagueInfo { ID = 1, Name = "League_1" } };
			master.master_gachabox = new[] { new MasterGachaBox { BoxType = "PvpBox", BoxIndex = 2, AssetBundle = "box", Prefab = "pvpbox" } };
			LeagueUi.Rewards.Add(DefsReward.RewardType.PVP_BOX, 2, "PvpBox", 2).Add(DefsReward.RewardType.GOLD, 0).Into(master);
			GachaBox model = Prefab.Make<GachaBox>();
			model.gameObject.AddComponent<UnityEngine.Animator>();
			model.gameObject.SetActive(true);
			LeagueUi.Asset("box", "pvpbox", model.gameObject);
			GlobalValue.Instance.league_pvp_box_count = 4;
			// Opening now costs 4 gems per 5 minutes left, rounded up. 60 minutes gives 12 steps,
			// 48 gems. 12 minutes gives 2.4 steps, rounded to 3, which is 12 gems.
			GlobalValue.Instance.league_pvp_box_cooltime_gem_per_5min = 4;
			ui.Popup<PvPBoxInfoPopup>();

			PvPBoxSlot slots = Prefab.Make<PvPBoxSlot>();
			LeaguePvpBoxCell cell = Prefab.Cells<LeaguePvpBoxCell>(slots);
			Prefab.Choices(cell.emptySelector, 3);
			// Unlock choice 0 is the idle status and choice 1 the unlocking status, which the
			// start test reads.
			Prefab.Choices(cell.unlockSelector, typeof(PvpBoxIdleStatus), typeof(PvpBoxUnlockStatus));
			Prefab.Choices(cell.pvpModeSelector, 2);
			slots.gameObject.SetActive(true);
			// A frame runs so the grid's cells exist when Cell reads them.
			Game.Frames(1);
			return slots;
		}

		static LeaguePvpBoxCell Cell(PvPBoxSlot slots)
		{
			return (LeaguePvpBoxCell)slots.cellList[(int)Slot - 1];
		}

		[Fact]
		public void StartingToUnlockABoxSendsItsIndexAndTheSlotCountsDownWithAnOpenNowPrice()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				HaveBox(0, Util.GetServerTime());
				PvPBoxSlot slots = BoxSlots(ui);
				// The start reply returns the box unlocking with an hour left.
				server.Reply(WASPacket.WASAPI.START_LEAGUE_PVP_BOX, "{\"league_pvp_box\":[" + Box(1, Util.GetServerTime().AddMinutes(60)) + "]}");

				// Clicking a box that has not started opens the info popup. Its open button sends
				// START_LEAGUE_PVP_BOX and the popup closes.
				Cell(slots).OnClickCell();
				Game.RunUntil(() => ui.Opened<PvPBoxInfoPopup>() != null);
				ui.Opened<PvPBoxInfoPopup>().pvpBoxSlotInfo.OnClickOpen();
				Game.RunUntil(() => ui.Opened<PvPBoxInfoPopup>() == null);
				Game.Frames(2);

				Assert.Equal((int)BoxIdx, (int)server.RequestsOf(WASPacket.WASAPI.START_LEAGUE_PVP_BOX).Single()["league_pvp_box_idx"]);
				Assert.Equal(1u, LocalUserData.Instance.league_pvp_box[0].league_pvp_box_status);
				Assert.Equal(1, Cell(slots).unlockSelector.SelectedIndex);
				// An hour left at 4 gems per 5 minutes prices opening now at 48.
				Assert.Equal("48", Cell(slots).unlockSelector.Objs[1].GetComponent<PvpBoxUnlockStatus>().labelGemPrice.text);
			}
		}

		static string Rewards(DefsReward.RewardType type, uint amount)
		{
			return "[{\"type1\":" + (uint)type + ",\"type2\":0,\"amount\":" + amount + "}]";
		}

		static GachaPopupData Gacha(Popups ui)
		{
			// DataOf returns the GachaPopup data as an array. Single also throws if more than one
			// was passed.
			GachaPopupData[] shown = ui.DataOf("GachaPopup") as GachaPopupData[];
			return shown == null ? null : shown.Single();
		}

		[Fact]
		public void OpeningAReadyBoxSendsItsIndexAndRevealsItsRewardsAsABoxOfItsGrade()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// Status 1 with an openable time a minute in the past, at grade 3.
				HaveBox(1, Util.GetServerTime().AddMinutes(-1), 3);
				PvPBoxSlot slots = BoxSlots(ui);
				server.Reply(WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX, "{\"league_pvp_box\":[],\"league_pvp_box_rewards\":" + Rewards(DefsReward.RewardType.GOLD, 500) + "}");

				// A ready box opens straight from the cell, with no info popup.
				Cell(slots).OnClickCell();
				Game.RunUntil(() => Gacha(ui) != null);
				Game.Frames(2);

				Assert.Equal((int)BoxIdx, (int)server.RequestsOf(WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX).Single()["league_pvp_box_idx"]);
				Assert.Equal(DefsBox.BoxType.PvpBox, Gacha(ui).gachaBoxType);
				// The gacha uses the box's grade, 3, as its box index.
				Assert.Equal(3u, Gacha(ui).gachaBoxIndex);
				Assert.Equal(500u, Gacha(ui).gachaRewards.Single().amount);
				// The open reply's empty box list clears the box, so the cell shows empty state 0.
				Assert.Empty(LocalUserData.Instance.league_pvp_box);
				Assert.Equal(0, Cell(slots).emptySelector.SelectedIndex);
			}
		}

		static PvpBoxSlotInfo UnlockingBoxInfo(Popups ui, uint gems)
		{
			// A started box with 12 minutes left.
			HaveBox(1, Util.GetServerTime().AddMinutes(12));
			LocalUserData.Instance.user_gem = gems;
			PvPBoxSlot slots = BoxSlots(ui);
			Cell(slots).OnClickCell();
			Game.RunUntil(() => ui.Opened<PvPBoxInfoPopup>() != null);
			Game.Frames(2);
			return ui.Opened<PvPBoxInfoPopup>().pvpBoxSlotInfo;
		}

		[Fact]
		public void OpeningNowForGemsResetsTheTimerOnceAndThenOpensTheBox()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				PvpBoxSlotInfo info = UnlockingBoxInfo(ui, 100);
				// The reset reply sets gems to 88 and an openable time just past, and the open
				// request follows it.
				server.Reply(WASPacket.WASAPI.RESET_COOLTIME_LEAGUE_PVP_BOX, "{\"user\":{\"user_gem\":88},\"league_pvp_box\":[" + Box(1, Util.GetServerTime().AddSeconds(-1)) + "]}");
				server.Reply(WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX, "{\"league_pvp_box\":[],\"league_pvp_box_rewards\":" + Rewards(DefsReward.RewardType.GOLD, 500) + "}");

				Assert.Equal(12u, info.buttonOpenImm.Price);
				// The button is pressed twice, yet the Single checks below expect one reset
				// request and one open request.
				info.buttonOpenImm.CallBack();
				info.buttonOpenImm.CallBack();
				Game.RunUntil(() => Gacha(ui) != null && ui.Opened<PvPBoxInfoPopup>() == null);

				Assert.Equal((int)BoxIdx, (int)server.RequestsOf(WASPacket.WASAPI.RESET_COOLTIME_LEAGUE_PVP_BOX).Single()["league_pvp_box_idx"]);
				Assert.Equal((int)BoxIdx, (int)server.RequestsOf(WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX).Single()["league_pvp_box_idx"]);
				Assert.Equal(88u, LocalUserData.Instance.user_gem);
			}
		}

		[Fact]
		public void OpeningNowWithoutEnoughGemsOffersTheShopAndSendsNothing()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// 11 gems is one short of the 12 needed.
				PvpBoxSlotInfo info = UnlockingBoxInfo(ui, 11);

				info.buttonOpenImm.CallBack();
				Game.RunUntil(() => ui.LastInfo != null);
				Game.Settle(5);

				Assert.Equal("Info_Msg_NotEnoughCash", ui.LastInfo.infoText);
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.RESET_COOLTIME_LEAGUE_PVP_BOX));
			}
		}

		[Fact]
		public void UpgradingABoxForGemsSendsItsIndexAndPlaysTheChangeEffect()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				HaveBox(0, Util.GetServerTime());
				LocalUserData.Instance.user_gem = 100;
				PvPBoxSlot slots = BoxSlots(ui);
				Cell(slots).OnClickCell();
				Game.RunUntil(() => ui.Opened<PvPBoxInfoPopup>() != null);
				PvpBoxSlotInfo info = ui.Opened<PvPBoxInfoPopup>().pvpBoxSlotInfo;
				server.Reply(WASPacket.WASAPI.UPGRADE_PVP_BOX_BY_GEM, "{\"user\":{\"user_gem\":70},\"league_pvp_box\":[" + Box(0, Util.GetServerTime(), 3) + "]}");

				// The price is the master row's UpgradePrice of 30.
				Assert.Equal(30u, info.buttonBoxUpgradeRuby.Price);
				info.buttonBoxUpgradeRuby.CallBack();
				// Waits for the change effect. The reply has already raised the box to grade 3 and
				// set gems to 70.
				Game.RunUntil(() => info.objectBoxChangeEffect.activeSelf);

				Assert.Equal((int)BoxIdx, (int)server.RequestsOf(WASPacket.WASAPI.UPGRADE_PVP_BOX_BY_GEM).Single()["league_pvp_box_idx"]);
				Assert.Equal(3u, LocalUserData.Instance.league_pvp_box[0].league_pvp_box_grade);
				Assert.Equal(70u, LocalUserData.Instance.user_gem);
			}
		}

		[Fact]
		public void AnErrorReplyToOpeningShowsTheServerMessageAndResumesTheMoneyBar()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				HaveBox(1, Util.GetServerTime().AddMinutes(-1));
				PvPBoxSlot slots = BoxSlots(ui);
				// An error reply. Its errmessage is the text the info popup shows.
				server.Reply(WASPacket.WASAPI.OPEN_LEAGUE_PVP_BOX, "{\"error\":{\"errno\":512,\"errmessage\":\"Box already opened\",\"type\":2}}");
				int gemUpdates = 0;
				// Counts cash-updated events. Exactly one is expected after the error.
				RadioStation.OnCashUpdated += animate => gemUpdates++;

				Cell(slots).OnClickCell();
				Game.RunUntil(() => ui.DataOf("SimpleInfoPopup") != null);
				LocalUserData.Instance.user_gem = 7;

				Assert.Equal("Box already opened", ((SimpleInfoPopupData)ui.DataOf("SimpleInfoPopup")).InfoString);
				Assert.Equal(1, gemUpdates);
				Assert.Null(Gacha(ui));
				// The failed open leaves the box in place and shows no gacha.
				Assert.Single(LocalUserData.Instance.league_pvp_box);
			}
		}

		[Fact]
		public void AnAdUpgradeWithNoAdToShowWarnsAndSendsNothing()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				LeagueUi.NoAds();
				HaveBox(0, Util.GetServerTime());
				PvPBoxSlot slots = BoxSlots(ui);
				Cell(slots).OnClickCell();
				Game.RunUntil(() => ui.Opened<PvPBoxInfoPopup>() != null);

				// With no ad ready, the ad upgrade warns, leaves the indicator hidden and sends no
				// UPGRADE_PVP_BOX.
				ui.Opened<PvPBoxInfoPopup>().pvpBoxSlotInfo.OnClickBoxUpgradeAD();
				Game.RunUntil(() => ui.DataOf("SimpleInfoPopup") != null);

				Assert.Equal("Advertisement_Tv_Error_Message_No_News", ((SimpleInfoPopupData)ui.DataOf("SimpleInfoPopup")).InfoString);
				Assert.False(ui.Indicator.activeSelf);
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.UPGRADE_PVP_BOX));
			}
		}

		/// <summary>
		/// Sets a 4-hour free box cooltime and queues a GET_FREEBOX reply with lastOpen. It then
		/// waits until the slot has loaded the free box and shows one of its two states.
		/// </summary>
		static PvpFreeBoxSlotInfo FreeBoxSlot(WasServer server, DateTime lastOpen)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_league_pvp_box = new[] { new MasterLeaguePvPBox { ID = 8, LeagueID = 1, Grade = 8 } };
			LeagueUi.Rewards.Add(DefsReward.RewardType.PVP_BOX, 8, "PvpBox").Add(DefsReward.RewardType.GOLD, 0).Into(master);
			LocalUserData.Instance.league = new WASObjectLeague { league_master_id = 1 };
			GlobalValue.Instance.freebox_cooltime = 4 * 3600;
			server.Reply(WASPacket.WASAPI.GET_FREEBOX, "{\"freebox\":{\"freebox_last_open_datetime\":\"" + LeagueUi.ServerTime(lastOpen) + "\"}}");
			PvpFreeBoxSlotInfo slot = Prefab.Make<PvpFreeBoxSlotInfo>();
			Prefab.Choices(slot.selectorUI, 2);
			slot.gameObject.SetActive(true);
			Game.RunUntil(() => LocalUserData.Instance.league_free_box != null && slot.selectorUI.Objs.Any(o => o.activeSelf));
			return slot;
		}

		[Fact]
		public void TheFreeBoxOpensOnceItsCooltimeHasPassed()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// Opened 5 hours ago, past the 4-hour cooltime, so the slot shows state 1.
				PvpFreeBoxSlotInfo slot = FreeBoxSlot(server, Util.GetServerTime().AddHours(-5));
				server.Reply(WASPacket.WASAPI.OPEN_FREEBOX, "{\"freebox\":{\"freebox_last_open_datetime\":\"" + LeagueUi.ServerTime(Util.GetServerTime()) + "\"},\"freebox_rewards\":" + Rewards(DefsReward.RewardType.GOLD, 40) + "}");

				Assert.Equal(1, slot.selectorUI.SelectedIndex);
				slot.OnOpenFreeBox();
				Game.RunUntil(() => Gacha(ui) != null);
				Game.Frames(3);

				Assert.Single(server.RequestsOf(WASPacket.WASAPI.OPEN_FREEBOX));
				Assert.Equal(DefsBox.BoxType.FreeBox, Gacha(ui).gachaBoxType);
				// Opening resets the last open time to the current time, so the slot goes back to
				// state 0.
				Assert.Equal(0, slot.selectorUI.SelectedIndex);
			}
		}

		[Fact]
		public void AFreeBoxStillCoolingDownOnlyExplainsItself()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				// 3 hours ago is still inside the 4-hour cooltime.
				PvpFreeBoxSlotInfo slot = FreeBoxSlot(server, Util.GetServerTime().AddHours(-3));

				Assert.Equal(0, slot.selectorUI.SelectedIndex);
				slot.OnOpenFreeBox();
				Game.RunUntil(() => ui.DataOf("SimpleInfoPopup") != null);

				Assert.Equal("Label_Freebox_Desc", ((SimpleInfoPopupData)ui.DataOf("SimpleInfoPopup")).InfoString);
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.OPEN_FREEBOX));
			}
		}

		/// <summary>
		/// Rows give status, plays, purchases and the expected state, whose enum value is the
		/// selector index. With status 1, 5 of 5 plays is REWARDED and 4 plays is PROGRESS. With
		/// status 0, no purchase is COOLTIME and one purchase is IDLE.
		/// </summary>
		[Theory]
		[InlineData(1u, 5u, 0u, GoldBoxState.REWARDED)]
		[InlineData(1u, 4u, 0u, GoldBoxState.PROGRESS)]
		[InlineData(0u, 0u, 0u, GoldBoxState.COOLTIME)]
		[InlineData(0u, 0u, 1u, GoldBoxState.IDLE)]
		public void TheGoldBoxSlotShowsTheStateOfItsPlaysAndPurchases(uint status, uint plays, uint buyCount, GoldBoxState state)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				MasterTable master = Game.EmptyMasterTable();
				master.master_gold_box = new[] { new MasterGoldBox { LeagueID = 1, NeedGem = 90 } };
				LeagueUi.Rewards.Add(DefsReward.RewardType.GOLD_BOX, 9).Into(master);
				LocalUserData.Instance.league = new WASObjectLeague { league_master_id = 1 };
				LocalUserData.Instance.gold_box = new WASObject_Gold_Box();
				server.Reply(WASPacket.WASAPI.GET_GOLD_BOX, "{\"gold_box\":{\"status\":" + status + ",\"play_count\":" + plays + ",\"need_play_count\":5,\"buy_count\":" + buyCount + ",\"league_master_id\":1,\"league_pvp_box_master_id\":9}}");
				PvpGoldBoxSlotInfo slot = Prefab.Make<PvpGoldBoxSlotInfo>();
				Prefab.Choices(slot.selectorUI, 4);
				slot.gameObject.SetActive(true);
				// Waits for the request and for the reply's need_play_count of 5 to reach
				// LocalUserData.
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.GET_GOLD_BOX).Count == 1 && LocalUserData.Instance.gold_box.need_play_count == 5);
				Game.Frames(2);

				Assert.Equal((int)state, slot.selectorUI.SelectedIndex);
				Assert.Equal("90", slot.price.text);
				// The bar is plays over 5, for example 4 / 5 = 0.8.
				Assert.Equal(plays / 5f, slot.progressBar.value);
			}
		}

		static LeagueStarBoxInfo StarBox(uint opens, uint stars, uint justWon = 0)
		{
			// Three opens a day and 10 stars per box. justWon is loaded as last_get_star.
			GlobalValue.Instance.league_star_box_open_count_per_day = 3;
			GlobalValue.Instance.league_star_box_open_star_count = 10;
			LocalUserData.Instance.AlreadyFullStar = false;
			LocalUserData.Instance.league_star_box = new WasObject_LeagueStarBox { league_star_box_idx = 44, league_star_box_open_count = opens, league_star_box_star_count = stars, last_get_star = justWon };
			LeagueStarBoxInfo info = Prefab.Make<LeagueStarBoxInfo>();
			Prefab.Choices(info.selectorCooltime, 2);
			Prefab.Choices(info.selectorReward, 2);
			info.gameObject.SetActive(true);
			return info;
		}

		/// <summary>
		/// Columns are opens used, stars, stars just won, the cooltime selector, the reward
		/// selector and the bar. The bar shows stars minus the ones just won, over 10: 7 with 2
		/// just won gives 0.5. 10 stars fills the bar and selects the reward. 3 opens uses up the
		/// day and sets the cooltime selector to 1.
		/// </summary>
		[Theory]
		[InlineData(1u, 4u, 0u, 0, 0, 0.4f)]
		[InlineData(1u, 10u, 0u, 0, 1, 1f)]
		[InlineData(3u, 4u, 0u, 1, 0, 0.4f)]
		[InlineData(1u, 7u, 2u, 0, 0, 0.5f)]
		public void TheStarBoxShowsStarsBeforeTheLatestWinsAndWhetherOpensAreLeftToday(uint opens, uint stars, uint justWon, int cooltimeState, int rewardState, float bar)
		{
			Game.Reset();
			LeagueStarBoxInfo info = StarBox(opens, stars, justWon);

			Assert.Equal(cooltimeState, info.selectorCooltime.SelectedIndex);
			Assert.Equal(rewardState, info.selectorReward.SelectedIndex);
			Assert.Equal(bar, info.progressBox.value, 3);
			// last_star_count holds the full star count, including the ones just won.
			Assert.Equal(stars, GlobalValue.Instance.last_star_count);
		}

		[Fact]
		public void AFullStarBoxOpensWithItsIndexAndRevealsAStarBox()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				LeagueStarBoxInfo info = StarBox(1, 10);
				server.Reply(WASPacket.WASAPI.OPEN_LEAGUE_STAR_BOX, "{\"league_star_box\":{\"league_star_box_idx\":45,\"league_star_box_open_count\":2,\"league_star_box_star_count\":0},\"league_star_box_rewards\":" + Rewards(DefsReward.RewardType.GEM, 5) + "}");

				info.OnClickGetReward();
				Game.RunUntil(() => Gacha(ui) != null);

				// The request sends the current box index, 44, not the 45 from the reply.
				Assert.Equal(44, (int)server.RequestsOf(WASPacket.WASAPI.OPEN_LEAGUE_STAR_BOX).Single()["league_star_box_idx"]);
				Assert.Equal(DefsBox.BoxType.StarBox, Gacha(ui).gachaBoxType);
				Assert.Equal(0, info.selectorReward.SelectedIndex);
				// The reply's star count of 0 empties the bar and resets the reward selector.
				Assert.Equal(0f, info.progressBox.value);
			}
		}

		/// <summary>
		/// The timer shows only at 3 opens, the daily limit.
		/// </summary>
		[Theory]
		[InlineData(2u, false)]
		[InlineData(3u, true)]
		public void TheStarBoxTimerRunsOnlyOnceTodaysOpensAreUsedUp(uint opens, bool shown)
		{
			Game.Reset();
			LeagueStarBoxInfo info = StarBox(opens, 0);
			// The cooltime component is given the info before it is activated.
			LeagueStarBoxCooltime cooltime = Prefab.Make<LeagueStarBoxCooltime>(null, false, c => c.leagueStarBoxInfo = info);
			cooltime.gameObject.SetActive(true);

			Assert.Equal(shown, cooltime.cooltimer.gameObject.activeSelf);
		}
	}
}
