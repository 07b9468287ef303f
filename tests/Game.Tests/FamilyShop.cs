/*
 * Tests the family shop tab's product list, its once-a-day fetch, the buy popup's buttons and
 * purchases, and buying wildcards through gun selection. ShopTables adds reward-type rows for gold
 * and DM, with DM at the lower Order. Product forms a product JSON object and Gold builds product
 * 4 as an object. FamilyTabs builds a tab controller with four pages, the shop second, and sets
 * the shop's product cell template. BuyPopup builds the buy popup with an FP-priced button
 * template. WithGrades gives a cell or popup five empty grade texture slots before it is used.
 */
using System;
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FamilyShop
	{
		static void ShopTables()
		{
			MasterTable.Instance = new MasterTable
			{
				master_reward_type = new[]
				{
					new MasterRewardTable { Type1 = (uint)DefsReward.RewardType.GOLD, Type2 = 0, Order = 2, Name_Local = "Reward_Gold" },
					new MasterRewardTable { Type1 = (uint)DefsReward.RewardType.DM, Type2 = 0, Order = 1, Name_Local = "Reward_DM" },
				},
			};
		}

		/// <summary>
		/// The master id is idx + 100. For example, Product(4, GOLD, 10, 0) gives master id 104
		/// with 10 units at 20 FP each and none bought. The bought count is sent as buy_amount.
		/// </summary>
		static string Product(uint idx, DefsReward.RewardType type, uint amount, uint bought, uint unitFp = 20, uint buyUnit = 1)
		{
			return "{\"family_shop_idx\":" + idx + ",\"family_shop_master_id\":" + (idx + 100) + ",\"type1\":" + (uint)type + ",\"type2\":0,\"amount\":" + amount
				+ ",\"buy_unit\":" + buyUnit + ",\"unit_fp\":" + unitFp + ",\"buy_amount\":" + bought + "}";
		}

		/// <summary>
		/// Returns the component it was given, so the call can stand inside setup expressions.
		/// </summary>
		static T WithGrades<T>(T made, TextureGradeArray grades) where T : Component
		{
			grades.textureGrade = new Texture[5];
			return made;
		}

		// The other pages of the family screen, which these tests don't open.
		class OtherTab : FamilyTabBase
		{
			public override void InitTab()
			{
			}
		}

		/// <summary>
		/// A non-shop page: a bare GameObject under parent, carrying an OtherTab.
		/// </summary>
		static GameObject Page(string name, Transform parent)
		{
			GameObject page = new GameObject(name);
			page.transform.SetParent(parent, false);
			page.AddComponent<OtherTab>();
			return page;
		}

		// The family screen's tabs as the family popup sets them up, with the shop page's product cells as its prefab has them.
		static FamilyTabController FamilyTabs(out FamilyShopTab shop)
		{
			FamilyTabController tabs = Prefab.Make<FamilyTabController>();
			tabs.tabGrid.cellPrefab = Prefab.Make<FamilyTabButtonCell>();
			FamilyShopCell cell = Prefab.Make<FamilyShopCell>();
			WithGrades(cell, cell.productBackgroundGrade);
			// The shop page is created under the list selector, and its tabController points back
			// at the controller.
			shop = Prefab.Make<FamilyShopTab>(tabs.tabGrid.listSelector.transform);
			shop.productListGrid.cellPrefab = cell;
			shop.tabController = tabs;
			Transform pages = tabs.tabGrid.listSelector.transform;
			// The page order is Chat, Shop, Rank, Search, so the shop is the second object in the
			// selector.
			tabs.tabGrid.listSelector.Objs.AddRange(new[] { Page("Chat", pages), shop.gameObject, Page("Rank", pages), Page("Search", pages) });
			tabs.gameObject.SetActive(true);
			// Init runs only after the pages are added and the controller is active.
			tabs.Init();
			return tabs;
		}

		static BuyFamilyShopItemPopup BuyPopup()
		{
			BuyButtonCell button = Prefab.Make<BuyButtonCell>();
			// The button template is priced in family points, matching the FP prices the tests
			// read.
			button.type = DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP;
			BuyFamilyShopItemPopup popup = Prefab.Make<BuyFamilyShopItemPopup>();
			WithGrades(popup, popup.productBackgroundGrade);
			popup.buyButtonGrid.cellPrefab = button;
			return popup;
		}

		/// <summary>
		/// Gold product 4 (master 104), bought one unit at a time at 20 FP. The bought count
		/// defaults to 0.
		/// </summary>
		static WASObject_FamilyShopProduct Gold(uint amount, uint bought = 0)
		{
			return new WASObject_FamilyShopProduct { family_shop_idx = 4, family_shop_master_id = 104, type1 = (uint)DefsReward.RewardType.GOLD, amount = amount, buy_amount = bought, buy_unit = 1, unit_fp = 20 };
		}

		[Fact]
		public void TheShopTabLoadsTheDaysProductsInRewardOrder()
		{
			Game.Reset();
			FamilyUi.Player(500);
			ShopTables();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// Gold (Order 2) comes first in the reply and DM (Order 1) second. DM has 3 of 3
				// bought.
				server.Reply(WASPacket.WASAPI.GET_FAMILY_SHOP, "{\"family_shop\":[" + Product(4, DefsReward.RewardType.GOLD, 10, 0) + "," + Product(5, DefsReward.RewardType.DM, 3, 3) + "]}");
				FamilyShopTab tab;
				FamilyTabs(out tab).SelectTab(MAFIA.Family.FamilyTab.Shop);
				Game.RunUntil(() => tab.productListGrid.cellList.Count == 2);

				FamilyShopCell[] cells = tab.productListGrid.cellList.Cast<FamilyShopCell>().ToArray();
				// The cells follow reward Order, so DM product 5 comes before gold product 4. The
				// sold-out DM cell is disabled and gold shows its unit price of 20.
				Assert.Equal(new uint[] { 5, 4 }, cells.Select(c => c.ShopIndex).ToArray());
				Assert.True(cells[0].soldOut.activeSelf);
				Assert.False(cells[0].cellButton.isEnabled);
				Assert.Equal("20", cells[1].priceLabel.text);
				// Loading the list records the fetch time in player prefs.
				Assert.True(MafiaPlayerPrefs.HasKey("FamilyShopLastUpdateTime"));
			}
		}

		/// <summary>
		/// A fetch 2 hours ago keeps the stored list and sends no request. A fetch 26 hours ago
		/// sends one GET_FAMILY_SHOP.
		/// </summary>
		[Theory]
		[InlineData(-2.0, false)]
		[InlineData(-26.0, true)]
		public void TheProductListIsFetchedOnceADay(double hoursSinceLastFetch, bool fetched)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ShopTables();
			LocalUserData.Instance.family_shop = new[] { Gold(10) };
			// The time is written with the invariant culture.
			MafiaPlayerPrefs.SetString("FamilyShopLastUpdateTime", DateTime.Now.AddHours(hoursSinceLastFetch).ToString(System.Globalization.CultureInfo.InvariantCulture));
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.GET_FAMILY_SHOP, "{\"family_shop\":[" + Product(4, DefsReward.RewardType.GOLD, 10, 0) + "]}");
				FamilyShopTab tab;
				FamilyTabs(out tab).SelectTab(MAFIA.Family.FamilyTab.Shop);
				Game.RunUntil(() => tab.productListGrid.cellList.Count == 1);
				// The extra frames give a late request time to show up before the count is
				// checked.
				Game.Frames(5);

				Assert.Equal(fetched, server.RequestsOf(WASPacket.WASAPI.GET_FAMILY_SHOP).Count == 1);
			}
		}

		/// <summary>
		/// Columns are units left, family points held, and the prices of the visible buttons, in
		/// order. At 20 FP a unit, the buttons cost 20 and 200. With 100 FP only 20 shows. With 100
		/// units left and 500 FP, both show. With none left, no button shows.
		/// </summary>
		[Theory]
		[InlineData(10u, 1000u, new uint[] { 20, 200 })]
		[InlineData(10u, 100u, new uint[] { 20 })]
		[InlineData(100u, 500u, new uint[] { 20, 200 })]
		[InlineData(0u, 1000u, new uint[0])]
		public void TheBuyButtonsOfferOneUnitAndTheLargestAffordableLot(uint left, uint familyPoints, uint[] prices)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ShopTables();
			LocalUserData.Instance.family_point = familyPoints;
			using (Popups screen = new Popups(BuyPopup()))
			{
				// Gold(left) sets the amount to left with none bought. The popup's second data
				// argument is null here.
				PopupManager.Open<BuyFamilyShopItemPopup>(new BuyFamilyShopItemPopupData(Gold(left), null));
				Game.RunUntil(() => screen.Opened<BuyFamilyShopItemPopup>() != null);

				BuyFamilyShopItemPopup popup = screen.Opened<BuyFamilyShopItemPopup>();
				// Only active buttons count.
				uint[] shown = popup.buyButtonGrid.cellList.Where(c => c.gameObject.activeSelf).Select(c => ((BuyButtonCell)c).buyButton.Price).ToArray();
				Assert.Equal(prices, shown);
			}
		}

		/// <summary>
		/// The product has 10 units with 10 - left bought, and the reply raises buy_amount by one.
		/// With 1 left, the buy sells it out and the popup closes. With 3 left, the popup stays
		/// open.
		/// </summary>
		[Theory]
		[InlineData(1u, true)]
		[InlineData(3u, false)]
		public void BuyingSpendsFamilyPointsAndClosesWhenNothingIsLeft(uint left, bool closes)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ShopTables();
			LocalUserData.Instance.family_point = 100;
			LocalUserData.Instance.family_shop = new[] { Gold(10, 10 - left) };
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(BuyPopup()))
			{
				server.Reply(WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM, "{\"user\":{\"family_point\":80},\"family_shop\":[" + Product(4, DefsReward.RewardType.GOLD, 10, 11 - left) + "]}");
				bool listRefreshed = false;
				PopupManager.Open<BuyFamilyShopItemPopup>(new BuyFamilyShopItemPopupData(Gold(10, 10 - left), () => listRefreshed = true));
				Game.RunUntil(() => screen.Opened<BuyFamilyShopItemPopup>() != null);

				((BuyButtonCell)screen.Opened<BuyFamilyShopItemPopup>().buyButtonGrid.cellList[0]).buyButton.CallBack();
				// The popup data's callback sets listRefreshed after the purchase. The frames
				// after it let the popup close if it is going to.
				Game.RunUntil(() => listRefreshed);
				Game.Frames(10);

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM)[0];
				Assert.Equal(4, (int)request["family_shop_idx"]);
				// The first button buys a single unit.
				Assert.Equal(1, (int)request["unit"]);
				// Family points come from the reply's user.family_point: 100 becomes 80.
				Assert.Equal(80u, LocalUserData.Instance.family_point);
				Assert.Equal(closes, screen.Opened<BuyFamilyShopItemPopup>() == null);
				Assert.Contains("Label_Simple_Info_Msg_Got_Item", screen.Notices);
			}
		}
	
		/// <summary>
		/// Each wildcard costs 20 FP. The gun pick below makes 3 units, which is 60 FP. 100 FP buys
		/// them, while 50 FP gets the not-enough-FP notice and sends no request.
		/// </summary>
		[Theory]
		[InlineData(100u, true)]
		[InlineData(50u, false)]
		public void WildcardsForPickedGunsCostFamilyPointsForEachCard(uint familyPoints, bool bought)
		{
			Game.Reset();
			FamilyUi.Player(500);
			ShopTables();
			// Replaces the reward rows with one wildcard row of type2 2, matching the product
			// below.
			MasterTable.Instance.master_reward_type = new[] { new MasterRewardTable { Type1 = (uint)DefsReward.RewardType.WILD_CARD, Type2 = 2, RewardGrade = 2, Name_Local = "Reward_Wildcard_Rare" } };
			LocalUserData.Instance.family_point = familyPoints;
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM, "{\"user\":{\"family_point\":40}}");
				FamilyShopTab tab;
				// The tab is needed only as the cell's shopTab. No tab is selected.
				FamilyTabs(out tab);
				FamilyShopCell cell = Prefab.Make<FamilyShopCell>();
				WithGrades(cell, cell.productBackgroundGrade);
				cell.shopTab = tab;
				cell.gameObject.SetActive(true);
				WASObject_FamilyShopProduct wildcards = new WASObject_FamilyShopProduct { family_shop_idx = 9, type1 = (uint)DefsReward.RewardType.WILD_CARD, type2 = 2, amount = 5, buy_unit = 1, unit_fp = 20 };
				// The product is placed in LocalUserData.family_shop before the cell is filled
				// from it.
				LocalUserData.Instance.family_shop = new[] { wildcards };
				cell.UpdateUI(wildcards, MasterTable.Instance.master_reward_type[0]);

				cell.OpenBuyPopup();
				// Confirms the gun select popup through its data's callBackConfirm with two
				// entries. Their second values add up to the 3 units the request carries.
				screen.DataOf<GunSelectPopupData>("GunSelectPopup").callBackConfirm(new System.Collections.Generic.List<GunSelectInfo> { new GunSelectInfo(11, 2), new GunSelectInfo(12, 1) });
				Game.Frames(3);
				if (bought)
					Game.RunUntil(() => LocalUserData.Instance.family_point == 40);

				Assert.Equal(bought, server.RequestsOf(WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM).Count == 1);
				if (bought)
				{
					LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM)[0];
					Assert.Equal(3, (int)request["unit"]);
					// feed_gun lists both picked entries.
					Assert.Equal(2, request["feed_gun"].Count);
					Assert.Contains("Label_Simple_Info_Msg_Got_Guns", screen.Notices);
				}
				else
					Assert.Contains("Label_Notification_NotEnoughFP", screen.Notices);
			}
		}
	}
}
