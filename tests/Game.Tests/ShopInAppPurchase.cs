/*
 * Tests for buying a gem package through the platform store. A purchase first sends INAPP_REQUEST,
 * which returns a purchase index; what follows depends on the store's result. A failed store
 * purchase sends a cancel, a paid one sends the receipt to INAPP_GET_ITEM_GOOGLE, and a grant
 * refused by the server leaves the receipt pending. Missing store setup and guest accounts stop
 * the flow before any request. GemPackage builds the shared setup, and each test inspects the
 * recorded requests, the last info popup and the gem balance.
 */
using MasterData;
using Singleton;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	public class ShopInAppPurchase
	{
		/// <summary>
		/// A Google Play style receipt whose payload holds the order ID "GPA.1" and the signature
		/// "sig". The grant request is expected to carry both.
		/// </summary>
		const string Receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"GPA.1\",\"Payload\":\"{\\\"json\\\":\\\"{\\\\\\\"orderId\\\\\\\":\\\\\\\"GPA.1\\\\\\\"}\\\",\\\"signature\\\":\\\"sig\\\"}\"}";

		// A package of 500 gems on the store, shown in the shop, with the store started as at login.
		static CashShopPackageInfo GemPackage(WasServer server, WAS_PLATFORM_TYPE platform = WAS_PLATFORM_TYPE.PLATFORM_GOOGLE, bool storeStarted = true)
		{
			// The server hands out purchase 555 for every purchase request. The cancel and grant
			// requests must echo it.
			server.Reply(WASPacket.WASAPI.INAPP_REQUEST, "{\"purchase_idx\":555}");
			MasterTable.Instance = new MasterTable
			{
				master_shop_product_android = new[] { new MasterShopProduct_Android { ID = 21, ProductName = "package_21", ProductID = "com.game.package21" } },
				master_shop_item = new[] { new MasterShopPackageItem { ID = 70, Type1 = (uint)DefsReward.RewardType.GEM, Amount = 1 } },
			};
			Singleton<PlatformManager>.Instance.CreatePlatform(platform);
			// Skipping InitializePurchasing leaves the store unstarted, as in the test that
			// expects Label_IAP_NOT_INIT.
			if (storeStarted)
				Singleton<StoreManager>.Instance.InitializePurchasing();
			LocalUserData.Instance.user_gem = 100;
			CashShopPackageInfo package = new GameObject("Package").AddComponent<CashShopPackageInfo>();
			package.UpdateProductInfo(new MasterShopPackageBase { ID = 7, ProductID_TShopProduct_ID = 21, ItemId = 70, OfferType = "None", Name = "Package_Gem_500" });
			return package;
		}

		[Fact]
		public void AnUnpaidPurchaseIsCancelledAndGrantsNothing()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				GemPackage(server).OnClickPackage();
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST_CANCLE).Count > 0);
				Game.Frames(5);

				LitJson.JsonData request = server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST)[0];
				// The purchase request carries the master ID derived from package 7, not the store
				// product ID.
				Assert.Equal((int)DefsShopProduct.GetPackageProductMasterID(7), (int)request["product_master_id"]);
				Assert.Equal(555, (int)server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST_CANCLE)[0]["purchase_idx"]);
				// No grant is requested for a purchase the store did not complete.
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.INAPP_GET_ITEM_GOOGLE));
				Assert.Equal("Label_IAP_FAILED_DURING_PURCHASE", screen.LastInfo.infoText);
				Assert.False(screen.WasRequested("GachaPopup"));
				Assert.Equal(100u, LocalUserData.Instance.user_gem);
			}
		}

		[Fact]
		public void APaidPurchaseSendsTheReceiptAndIsConfirmedOnlyAfterTheServerGrantsIt()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				server.Reply(WASPacket.WASAPI.INAPP_GET_ITEM_GOOGLE, "{\"user\":{\"user_gem\":600},\"rewards1\":[{\"type1\":" + (int)DefsReward.RewardType.GEM + ",\"type2\":0,\"amount\":500}]}");
				CashShopPackageInfo package = GemPackage(server);
				// Only the next store purchase succeeds, and it returns this receipt.
				UnityPurchasing.LetNextPurchaseSucceedForTest(Receipt);

				package.OnClickPackage();
				Game.RunUntil(() => screen.WasRequested("GachaPopup"));

				LitJson.JsonData grant = server.RequestsOf(WASPacket.WASAPI.INAPP_GET_ITEM_GOOGLE)[0];
				Assert.Equal(555, (int)grant["purchase_idx"]);
				Assert.Equal("GPA.1", (string)grant["transaction_id"]);
				Assert.Equal("sig", (string)grant["signature"]);
				Assert.Equal(600u, LocalUserData.Instance.user_gem);
				Assert.Equal(500u, screen.DataOf<GachaPopupData[]>("GachaPopup")[0].gachaRewards[0].amount);
				// The stored receipt is cleared, so the purchase is finished at the store only
				// after the server's grant.
				Assert.Null(Singleton<StoreManager>.Instance.GetProductInfoByProductName("package_21").receipt);
			}
		}

		[Fact]
		public void AReceiptTheServerRefusesStaysPendingAtTheStore()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				// Error 610 refuses the receipt, so the server grants nothing.
				server.Reply(WASPacket.WASAPI.INAPP_GET_ITEM_GOOGLE, "{\"error\":{\"errno\":610,\"errmessage\":\"receipt\",\"type\":0}}");
				CashShopPackageInfo package = GemPackage(server);
				UnityPurchasing.LetNextPurchaseSucceedForTest(Receipt);

				package.OnClickPackage();
				Game.RunUntil(() => screen.LastInfo != null);

				Assert.Equal("Label_IAP_FAILED_WAS_GETITEM", screen.LastInfo.infoText);
				Assert.False(screen.WasRequested("GachaPopup"));
				Assert.Equal(100u, LocalUserData.Instance.user_gem);
				// The receipt is still held, so the purchase stays pending at the store.
				Assert.NotNull(Singleton<StoreManager>.Instance.GetProductInfoByProductName("package_21").receipt);
				Assert.False(Singleton<NotificationManager>.Instance.GetNotificationStop());
			}
		}

		[Fact]
		public void WithoutAStoreNothingIsAskedOfTheServer()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				GemPackage(server, storeStarted: false).OnClickPackage();
				Game.Frames(5);

				Assert.Equal("Label_IAP_NOT_INIT", screen.LastInfo.infoText);
				// Not even INAPP_REQUEST is sent when the store was never started.
				Assert.Empty(server.Requests);
			}
		}

		[Fact]
		public void AGuestIsWarnedAndBuysOnlyWhenChoosingTo()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups())
			{
				GemPackage(server, WAS_PLATFORM_TYPE.PLATFORM_GUEST).OnClickPackage();
				Game.Frames(5);
				// A guest sees a warning first and no request is made. The purchase starts only
				// from the warning's OnPurchse.
				Assert.Empty(server.Requests);

				screen.DataOf<GuestAccountWarningPopupData>("GuestAccountWarningPopup").OnPurchse();
				Game.RunUntil(() => server.RequestsOf(WASPacket.WASAPI.INAPP_REQUEST).Count > 0);
			}
		}
	}
}
