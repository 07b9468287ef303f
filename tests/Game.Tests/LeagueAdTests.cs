/*
 * Tests the lobby ad button and the ad reward popup. The cases are: no ad ready, TestAd on, a
 * watched ad with and without a mileage bonus, and an ad watched to cut a box timer. Ads forms an
 * ads state JSON. AdState fills the master table with two mileage steps (10 and 20 needed), sets a
 * daily limit of 5, takes the ADManager from LeagueUi.NoAds, sets its TestAd switch and loads the
 * state. AdPopup registers the reward popup template with reward cells and three named FSM
 * game-object variables.
 */
using System.Linq;
using HutongGames.PlayMaker;
using MasterData;
using Xunit;

namespace Game.Tests
{
	public class LeagueAdTests
	{
		/// <summary>
		/// The mileage step defaults to 1.
		/// </summary>
		static string Ads(uint watched, uint mileage, uint step = 1)
		{
			return "{\"tv_count\":" + watched + ",\"tv_mileage\":" + mileage + ",\"tv_mileage_step\":" + step + "}";
		}

		static ADManager AdState(bool testSwitch, uint watched, uint mileage)
		{
			MasterTable master = Game.EmptyMasterTable();
			master.master_ad_tv_mileage = new[] { new MasterAdvertisementMileage { Step = 1, NeedMileage = 10, RewardType1 = (uint)DefsReward.RewardType.GEM, Amount = 20 }, new MasterAdvertisementMileage { Step = 2, NeedMileage = 20, RewardType1 = (uint)DefsReward.RewardType.GEM, Amount = 40 } };
			LeagueUi.Rewards.Add(DefsReward.RewardType.GEM, 0).Add(DefsReward.RewardType.GOLD, 0).Into(master);
			GlobalValue.Instance.ad_tv_daily_limit_count = 5;
			ADManager ads = LeagueUi.NoAds();
			ads.TestAd = testSwitch;
			ads.advertisementState = LitJson.JsonMapper.ToObject<WASObject_Advertisement>(Ads(watched, mileage));
			return ads;
		}

		static AdvertisementRewardPopup AdPopup(Popups ui)
		{
			AdvertisementRewardPopup template = ui.Popup<AdvertisementRewardPopup>();
			Prefab.Cells<AdvertisementRewardGridCell>(template.grid);
			template.ActionControlFSM.FsmVariables.GameObjectVariables = new[] { new FsmGameObject { Name = "MileageReward" }, new FsmGameObject { Name = "Reward1" }, new FsmGameObject { Name = "Reward2" } };
			return template;
		}

		[Fact]
		public void WithNoAdReadyTheLobbyAdButtonWarnsAndOpensNothing()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				AdState(false, 1, 3);
				AdPopup(ui);

				Prefab.Make<LobbyMenuPopup>().OnAD();
				// The warning arrives as SimpleInfoPopup data. Settle lets any later popup or
				// request appear before the checks.
				Game.RunUntil(() => ui.DataOf("SimpleInfoPopup") != null);
				Game.Settle(5);

				Assert.Equal("Advertisement_Tv_Error_Message_No_News", ((SimpleInfoPopupData)ui.DataOf("SimpleInfoPopup")).InfoString);
				Assert.Null(ui.Opened<AdvertisementRewardPopup>());
				Assert.Empty(server.Requests);
			}
		}

		[Fact]
		public void WithTheTestSwitchOnTheAdScreenOpensButWatchingShowsNoAdAndSendsNothing()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				AdState(true, 1, 3);
				AdPopup(ui);

				Prefab.Make<LobbyMenuPopup>().OnAD();
				Game.RunUntil(() => ui.Opened<AdvertisementRewardPopup>() != null);
				AdvertisementRewardPopup popup = ui.Opened<AdvertisementRewardPopup>();
				// Mileage 3 against step 1's 10 fills the bar to 0.3.
				Assert.Equal(0.3f, popup.MileageSlide.value, 3);
				Assert.True(popup.WatchingBtn.isEnabled);

				popup.OnShowAdvertisement();
				// Raises the ad-updated event after the show attempt.
				RadioStation.AdvertisementUpdated();
				Game.Settle(5);

				Assert.False(ui.Indicator.activeSelf);
				Assert.False(popup.JackImage.activeSelf);
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.WATCH_AD_TV));
			}
		}

		/// <summary>
		/// Mileage is 4 before the ad, and the watch reply moves it to 5 or 10. Reaching step 1's
		/// 10 sends GET_MILEAGE_BONUS, adds a second reward cell and fills MileageReward.
		/// </summary>
		[Theory]
		[InlineData(5u, false)]
		[InlineData(10u, true)]
		public void AWatchedAdIsRewardedAndAFullMileageBarAddsItsBonus(uint mileageAfter, bool bonus)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				ADManager ads = AdState(true, 1, 4);
				AdPopup(ui);
				PopupManager.Open<AdvertisementRewardPopup>();
				Game.RunUntil(() => ui.Opened<AdvertisementRewardPopup>() != null);
				// Both replies are queued, but the bonus one should be requested only when the bar
				// is full.
				server.Reply(WASPacket.WASAPI.WATCH_AD_TV, "{\"ads\":" + Ads(2, mileageAfter) + ",\"watch_ad_tv_rewards\":[{\"type1\":2,\"type2\":0,\"amount\":70}]}");
				server.Reply(WASPacket.WASAPI.GET_MILEAGE_BONUS, "{\"ads\":" + Ads(2, 0, 2) + ",\"mileage_rewards\":[{\"type1\":3,\"type2\":0,\"amount\":20}]}");

				// The first ad's shown callback reports a watched ad.
				ads.Ads[0].OnShownInterstitialAd(null);
				Game.Settle();

				AdvertisementRewardPopup popup = ui.Opened<AdvertisementRewardPopup>();
				Assert.Single(server.RequestsOf(WASPacket.WASAPI.WATCH_AD_TV));
				Assert.Equal(bonus, server.RequestsOf(WASPacket.WASAPI.GET_MILEAGE_BONUS).Count == 1);
				Assert.Equal(bonus ? 2 : 1, popup.grid.cellList.Count(c => c.gameObject.activeSelf));
				Assert.Equal("Advertisement_Tv_Reward_UI_Title", popup.UpperTitleLabel.text);
				Assert.Equal(bonus, popup.ActionControlFSM.FsmVariables.FindFsmGameObject("MileageReward").Value != null);
				// The reply says 2 ads watched against a daily limit of 5, which leaves 3.
				Assert.Equal(3u, ads.RemainTVRewardCount);
			}
		}

		[Fact]
		public void AnAdWatchedForABoxCutsItsTimerAndSaysSo()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups ui = new Popups())
			{
				ADManager ads = AdState(true, 1, 4);
				// The reply's box_cooltime_count of 1 is copied into the advertisement state.
				server.Reply(WASPacket.WASAPI.REDUCE_PVP_BOX_COOLTIME, "{\"ads\":{\"box_cooltime_count\":1}}");
				int updates = 0;
				// Counts ad-updated events. The test waits for exactly one.
				RadioStation.OnAdvertisementUpdated += () => updates++;

				// Box 71 is the box whose timer is cut.
				ads.RequestAdvertisementComplete(AdRewardType.BOX_COOLTIME, 71u);
				Game.RunUntil(() => ui.LastInfo != null && updates == 1);

				Assert.Equal(71, (int)server.RequestsOf(WASPacket.WASAPI.REDUCE_PVP_BOX_COOLTIME).Single()["league_pvp_box_idx"]);
				Assert.Equal("Advertisement_Box_Cooltime_Reduce_Finished", ui.LastInfo.infoText);
				Assert.Equal(1u, ads.advertisementState.box_cooltime_count);
			}
		}
	}
}
