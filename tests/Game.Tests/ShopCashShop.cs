/*
 * Tests for the cash shop and for buying with in-game currencies, each against a scripted
 * WasServer and a Popups screen. OpenShop fills the master table with gem, gold and wildcard shop
 * rows, prepares the popup prefab and opens it from the money bar. The tests then press tabs and
 * buy buttons, confirm the InfoPopup dialogs and check the requests sent, the balances afterwards
 * and the popups or notices shown. Other tests call OnBuy and OnMultiBuy on master rows directly,
 * or use a stand-alone MafiaNewBuyButton to cover missing funds, gold-for-gem exchange, wildcard
 * counts and box purchase limits.
 */
using System;
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopCashShop
	{
		/// <summary>
		/// A gold product with ID 3 that costs price gems and gives 1500 gold. The gold-tab test
		/// expects ID 3 in the BUY_GOLD request.
		/// </summary>
		static MasterShop_Gold GoldForGems(uint price)
		{
			return new MasterShop_Gold { ID = 3, Name = "Shop_Gold_3", Description = "Shop_Gold_Desc", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, Price = price, Gold = 1500 };
		}

		// The shop from the money bar's gem button, built as its prefab: a tab cell per shop row, and
		// the gem and gold pages listing product cells.
		static CashShopPopup OpenShop(Popups screen)
		{
			MAFIA.mfLocaleInfo.InitLocaleData();
			MasterTable.Instance = Game.EmptyMasterTable();
			// The rows are listed out of order. Their Order values (gem 1, gold 2, wildcard 3)
			// decide the tab order that the first test expects: Gem, Gold, WildCard.
			MasterTable.Instance.master_shop = new[] { new MasterShopInfo { ShopObjectName = "master_shop_gold", Order = 2, TabName = "Tab_Gold" }, new MasterShopInfo { ShopObjectName = "master_shop_gem", Order = 1, TabName = "Tab_Gem" }, new MasterShopInfo { ShopObjectName = "master_shop_wildcard", Order = 3, TabName = "Tab_WildCard" } };
			MasterTable.Instance.master_shop_wildcard = new[] { new MasterShop_GunWildCard { ID = 7, Name = "Shop_WildCard_7", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, Price = 30 } };
			MasterTable.Instance.master_shop_gold = new[] { GoldForGems(10) };
			// Gem product 2 points at store product 21 through ProductID_TShopProduct_ID, and the
			// Android table below supplies that entry.
			MasterTable.Instance.master_shop_gem = new[] { new MasterShop_Gem { ID = 2, Name = "Shop_Gem_2", Description = "Shop_Gem_Desc", Gem = 500, ProductID_TShopProduct_ID = 21 } };
			MasterTable.Instance.master_shop_product_android = new[] { new MasterShopProduct_Android { ID = 21, ProductName = "gem_500", ProductID = "com.game.gem500" } };
			CashShopPopup template = screen.Popup<CashShopPopup>();
			// Each tab cell gets a UIButton, so a test can read whether the selected tab's button
			// is disabled.
			Prefab.Cells<CashShopTabCell>(template.tabGrid, c => c.gameObject.AddComponent<UIButton>());
			// The page array is sized to the whole shop-type enum. Only the gem, gold and wildcard
			// slots get a page type; the other slots stay null.
			Type[] pages = new Type[Enum.GetValues(typeof(DefsShop.CASH_SHOP_TYPE)).Length];
			pages[(int)DefsShop.CASH_SHOP_TYPE.master_shop_gem] = pages[(int)DefsShop.CASH_SHOP_TYPE.master_shop_gold] = pages[(int)DefsShop.CASH_SHOP_TYPE.master_shop_wildcard] = typeof(CashShopPage_Default);
			Prefab.Choices(template.tabGrid.pageSelector, pages);
			foreach (GameObject page in template.tabGrid.pageSelector.Objs.Where(o => o.GetComponent<CashShopPage_Default>() != null))
				Prefab.Cells<CashShopProductCell>(page.GetComponent<CashShopPage_Default>().productGrid);

			Prefab.Make<MoneyBar>().CashShop_Gem();
			Game.RunUntil(() => screen.Opened<CashShopPopup>() != null);
			return screen.Opened<CashShopPopup>();
		}

		/// <summary>
		/// Single throws unless the page holds exactly one product cell, which matches the one row
		/// per shop set up above.
		/// </summary>
		static CashShopProductCell ProductCell(CashShopPopup shop, DefsShop.CASH_SHOP_TYPE type)
		{
			return (CashShopProductCell)shop.tabGrid.pageSelector.Objs[(int)type].GetComponent<CashShopPage_Default>().productGrid.cellList.Single();
		}

		static MafiaNewBuyButton BuyButton(DefsShop.CURRENCY_TYPE currency, uint price, System.Action onBuy)
		{
			// The button is made active before SetPrice and the callback are set.
			MafiaNewBuyButton button = Prefab.Make<MafiaNewBuyButton>();
			button.gameObject.SetActive(true);
			button.SetPrice(currency, price);
			button.callBack = onBuy;
			return button;
		}

		[Fact]
		public void TheShopOpensFromTheMoneyBarAndSellsGoldFromTheGoldTab()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.InfoPopup()))
			{
				server.Reply(WASPacket.WASAPI.BUY_GOLD, "{\"user\":{\"user_gold\":1500,\"user_gem\":90}}");
				// 100 gems before the purchase. The reply sets 90 gems and 1500 gold, which shows
				// the price of 10 was paid from the server's values.
				LocalUserData.Instance.user_gem = 100;
				CashShopPopup shop = OpenShop(screen);
				Assert.Equal(new[] { "Tab_Gem", "Tab_Gold", "Tab_WildCard" }, shop.tabGrid.cellList.Select(c => ((CashShopTabCell)c).labelTabName.text));
				Assert.Equal("Shop_Gem_2", ProductCell(shop, DefsShop.CASH_SHOP_TYPE.master_shop_gem).labelName.text);

				((CashShopTabCell)shop.tabGrid.cellList[1]).OnClickTab();
				CashShopProductCell gold = ProductCell(shop, DefsShop.CASH_SHOP_TYPE.master_shop_gold);
				Assert.False(shop.tabGrid.cellList[1].GetComponent<UIButton>().isEnabled);
				Assert.Equal("10", gold.buyButton.priceLabel.text);
				gold.buyButton.CallBack();
				Game.RunUntil(() => screen.Opened<InfoPopup>() != null);
				// Buying first asks for confirmation, and nothing is sent until button 1 is
				// pressed.
				screen.Opened<InfoPopup>().OnButton1Click();
				Game.RunUntil(() => LocalUserData.Instance.user_gold == 1500);

				Assert.Equal(3, (int)server.RequestsOf(WASPacket.WASAPI.BUY_GOLD)[0]["shop_gold_master_id"]);
				Assert.Equal(90u, LocalUserData.Instance.user_gem);
				Assert.Contains("Code_Purchase_Notification", screen.Notices);
			}
		}

		[Fact]
		public void GemsFromTheGemTabGoToTheStoreWhichLeavesThemUnpaid()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// The server accepts the purchase request and returns purchase 556. No store
				// result is set to succeed, so the store purchase fails and a cancel request
				// follows.
				server.Reply(WASPacket.WASAPI.INAPP_REQUEST, "{\"purchase_idx\":556}");
				LocalUserData.Instance.user_gem = 100;
				CashShopPopup shop = OpenShop(screen);
				Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
				Singleton<StoreManager>.Instance.InitializePurchasing();

				ProductCell(shop, DefsShop.CASH_SHOP_TYPE.master_shop_gem).buyButton.CallBack();
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST_CANCLE).Count > 0);

				// The request carries the master ID derived from gem row 2, not the store's
				// product ID string.
				Assert.Equal((int)DefsShopProduct.GetGemProductMasterID(2), (int)server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST)[0]["product_master_id"]);
				Assert.Equal("Label_IAP_FAILED_DURING_PURCHASE", screen.LastInfo.infoText);
				// The failed store purchase leaves the gem balance at its starting 100.
				Assert.Equal(100u, LocalUserData.Instance.user_gem);
			}
		}

		[Fact]
		public void AWildcardFromItsTabIsBoughtThroughTheGunPicker()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.BUY_WILDCARD, "{}");
				LocalUserData.Instance.user_gem = 100;
				CashShopPopup shop = OpenShop(screen);
				((CashShopTabCell)shop.tabGrid.cellList[2]).OnClickTab();

				ProductCell(shop, DefsShop.CASH_SHOP_TYPE.master_shop_wildcard).buyButton.CallBack();
				// Buying a wildcard does not send a request at once. It opens the gun picker, and
				// its confirm callback sends BUY_WILDCARD.
				GunSelectPopupData picker = screen.DataOf<GunSelectPopupData>("GunSelectPopup");
				Assert.Equal(GUN_SELECT_POPUP_TYPE.WILDCARD_GEM, picker.popupType);
				Assert.IsType<MasterShop_GunWildCard>(((CashShopProductGridCellData)picker.popupObject[0]).masterShopProduct);
				// Picks one gun. The request is then expected to carry wildcard row 7 as
				// shop_wildcard_master_id.
				picker.callBackConfirm(new System.Collections.Generic.List<GunSelectInfo> { new GunSelectInfo(11, 1) });
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.BUY_WILDCARD).Count == 1);

				Assert.Equal(7, (int)server.RequestsOf(WASPacket.WASAPI.BUY_WILDCARD)[0]["shop_wildcard_master_id"]);
			}
		}

		[Fact]
		public void ConfirmingWithTooFewGemsSendsNothingAndOffersTheGemShop()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.InfoPopup()))
			{
				// 5 gems against a price of 10.
				LocalUserData.Instance.user_gem = 5;

				// Called on the master row directly, with no shop open. After confirmation the
				// shortfall shows Info_Msg_NotEnoughCash.
				GoldForGems(10).OnBuy(null);
				Game.RunUntil(() => screen.Opened<InfoPopup>() != null);
				screen.Opened<InfoPopup>().OnButton1Click();
				Game.RunUntil(() => screen.LastInfo.infoText == "Info_Msg_NotEnoughCash");
				// The dialog's button asks for CashShopPopup with the gem tab as its data. The
				// check below reads the last such request.
				screen.LastInfo.btn1CallBack();
				Game.Frames(5);

				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.BUY_GOLD));
				Assert.Equal(DefsShop.CASH_SHOP_TYPE.master_shop_gem, (DefsShop.CASH_SHOP_TYPE)screen.Requested.FindLast(d => d.id == "CashShopPopup").data);
			}
		}

		[Fact]
		public void MissingGoldIsExchangedForGemsAndThenTheBoxIsBought()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.InfoPopup()))
			{
				server.Reply(WASPacket.WASAPI.MOENY_QUICK_EXCHANGE, "{\"user\":{\"user_gold\":300,\"user_gem\":7}}");
				server.Reply(WASPacket.WASAPI.BUY_BOX, "{\"user\":{\"user_gold\":0},\"shop_box_rewards\":[{\"type1\":1,\"type2\":0,\"amount\":40}]}");
				// At 100 gold per gem with 50 gold and a 300 gold price, 250 gold is missing. The
				// confirmation is expected to offer 3 gems for those 250 gold.
				Singleton<GlobalValue>.Instance.gem_gold_exchange_ratio = 100;
				LocalUserData.Instance.user_gold = 50;
				LocalUserData.Instance.user_gem = 10;
				MasterShop_Box box = new MasterShop_Box { ID = 8, Category = "StoryBox", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, Price = 300 };

				BuyButton(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, 300, () => box.OnBuy(null)).CallBack();
				Game.RunUntil(() => screen.Opened<InfoPopup>() != null);
				// The dialog arguments are the gem cost and the missing gold, each with its
				// currency type.
				Assert.Equal(new object[] { DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, 3u, DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, 250u }, screen.LastInfo.args);
				screen.Opened<InfoPopup>().OnButton1Click();
				Game.RunUntil(() => screen.WasRequested("GachaPopup"));

				LitJson.JsonData exchange = server.RequestsOf(WASPacket.WASAPI.MOENY_QUICK_EXCHANGE)[0];
				// The exchange is sent with type 2 and an amount of 250, the missing gold. BUY_BOX
				// follows only after the exchange.
				Assert.Equal(2, (int)exchange["type"]);
				Assert.Equal(250, (int)exchange["amount"]);
				Assert.Equal(8, (int)server.RequestsOf(WASPacket.WASAPI.BUY_BOX)[0]["shop_box_master_id"]);
				// The box reward of 40 from the BUY_BOX reply reaches the GachaPopup data.
				Assert.Equal(40u, screen.DataOf<GachaPopupData[]>("GachaPopup")[0].gachaRewards[0].amount);
			}
		}

		[Fact]
		public void AnExchangeWithoutEnoughGemsOffersTheGemShopInstead()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.InfoPopup()))
			{
				Singleton<GlobalValue>.Instance.gem_gold_exchange_ratio = 100;
				LocalUserData.Instance.user_gold = 50;
				// 2 gems cannot cover the 3 needed for 250 gold at 100 gold per gem, so the
				// exchange is refused before any request is sent.
				LocalUserData.Instance.user_gem = 2;

				BuyButton(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, 300, () => { }).CallBack();
				Game.RunUntil(() => screen.Opened<InfoPopup>() != null);
				screen.Opened<InfoPopup>().OnButton1Click();
				Game.RunUntil(() => screen.LastInfo.infoText == "Info_Msg_NotEnoughCash");

				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.MOENY_QUICK_EXCHANGE));
			}
		}

		[Theory]
		[InlineData(DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM, "Label_Notification_NotEnoughDM")]
		[InlineData(DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP, "Label_Notification_NotEnoughFP")]
		[InlineData(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, "Info_Msg_NotEnoughCash")]
		[InlineData(DefsShop.CURRENCY_TYPE.PRICE_TYPE_WILDCARD_EPIC, "Label_Lock_Buy_Gem")]
		public void AnUnaffordablePriceNeverBuysAndTellsWhatIsMissing(DefsShop.CURRENCY_TYPE currency, string message)
		{
			Game.Reset();
			using (Popups screen = new Popups())
			{
				bool bought = false;

				BuyButton(currency, 20, () => bought = true).CallBack();

				Assert.False(bought);
				Assert.True(screen.Notices.Contains(message) || screen.LastInfo.infoText == message);
			}
		}

		[Theory]
		[InlineData(false, 1)]
		[InlineData(true, 5)]
		public void WildcardsAreBoughtOneOrFiveAtATime(bool multi, int count)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// The reply sets the epic wildcard count to the number bought, so
				// GetWildCard(Epic) can be compared with the request's wildcard_count.
				server.Reply(WASPacket.WASAPI.BUY_WILDCARD, "{\"user\":{\"wildcard_epic_count\":" + count + "}}");
				MasterShop_GunWildCard wildcard = new MasterShop_GunWildCard { ID = 12, Name = "Shop_Wildcard_Epic" };

				// OnMultiBuy is expected to ask for 5, OnBuy for 1.
				if (multi)
					wildcard.OnMultiBuy(null);
				else
					wildcard.OnBuy(null);
				Game.RunUntil(() => screen.Notices.Count > 0);

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.BUY_WILDCARD)[0];
				Assert.Equal(12, (int)request["shop_wildcard_master_id"]);
				Assert.Equal(count, (int)request["wildcard_count"]);
				Assert.Equal((uint)count, LocalUserData.Instance.GetWildCard(GunGrade.Epic));
			}
		}
	
		[Theory]
		[InlineData(0, 0, false, true)]
		[InlineData(2, 5, true, true)]
		[InlineData(5, 5, true, false)]
		public void TheBoxLimitFromTheServerShowsWhatIsLeftAndStopsBuyingAtTheMaximum(int bought, int max, bool limitShown, bool canBuy)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// The limit row's type2 is 8, the box ID below, so the limit applies to this box's
				// cell.
				server.Reply(WASPacket.WASAPI.BUY_BOX, "{\"shop_purchase_limit\":[{\"type1\":" + (int)DefsShop.SHOP_LIMIT_ID.BOX_SHOP + ",\"type2\":8,\"purchase_count\":" + bought + ",\"max_count\":" + max + "}]}");
				MasterTable.Instance = new MasterTable { master_gachabox = new MasterGachaBox[0], master_story_box = new[] { new MasterStoryBoxInfo { ID = 1, Star = 10, PoolID = 4, Price = 300, PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD } } };
				Singleton<ScenarioManager>.Instance.InitStoryBoxInfo(new WASObject_StoryBox());
				// The local limits start empty, so the cell's state comes only from the BUY_BOX
				// reply.
				LocalUserData.Instance.shop_purchase_limit = new WASObject_ShopPurchaseLimit[0];
				MasterShop_Box box = new MasterShop_Box { ID = 8, Category = "StoryBox", Description = "Shop_Box_Desc" };
				CashShopBoxCell cell = Prefab.Make<CashShopBoxCell>();
				cell.gameObject.SetActive(true);
				// The cell is bound to the box before the purchase, so it is on screen when the
				// reply's limit arrives.
				cell.SetCell(new CashShopProductGridCellData(box));

				bool done = false;
				box.OnBuy(() => done = true);
				Game.RunUntil(() => done);

				Assert.Equal(limitShown, cell.labelPurchaseLimit.gameObject.activeSelf);
				Assert.Equal(canBuy, cell.buyButton.IsEnabled);
			}
		}

		[Fact]
		public void TheShopStillClosesAfterTheMoneyBarAsksForItAgain()
		{
			Game.Reset();
			using (new WasServer())
			using (Popups screen = new Popups())
			{
				CashShopPopup shop = OpenShop(screen);
				// A second request to open the shop while it is already open must not stop it from
				// closing.
				Prefab.Make<MoneyBar>().CashShop_Gem();
				Game.Frames(2);

				shop.Close();
				Game.RunUntil(() => !screen.Manager.openedList.Contains(shop));
			}
		}
	}
}
