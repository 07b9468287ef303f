/*
 * Tests renaming the player's own profile from the money bar, against a scripted web API and a
 * popup layer. OpenOwnProfile sets how many free renames the account holds, answers the profile
 * lookup with player 1001 named "Vito" and waits until the popup shows that name.
 * NameCouponPackage sets whether the rename coupon package is on sale and how many were bought, so
 * OnChangeNickName picks its popup. The free-rename test walks both confirmations and the name
 * input. The other tests check the paid branch and the empty-name input.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ShopProfile
	{
		// The player's own profile, opened from the money bar as the player does.
		static UserProfilePopup OpenOwnProfile(Popups screen, WasServer server, uint freeChanges)
		{
			FamilyUi.Player(0);
			// OnChangeNickName reads this count: 1 leads to the free-rename confirmation, 0 to the
			// coupon branch.
			LocalUserData.Instance.account.nickname_change_count = freeChanges;
			server.Reply(WASPacket.WASAPI.GET_USER_INFO, FamilyGrades.ProfileReply(1001, "Vito", 0));
			Prefab.Make<MoneyBar>().OpenProfileUI();
			// The popup can exist before the reply fills it, so the wait is on the label text, not
			// on the popup alone.
			Game.RunUntil(() => screen.Opened<UserProfilePopup>() != null && screen.Opened<UserProfilePopup>().labelName.text == "Vito");
			return screen.Opened<UserProfilePopup>();
		}

		static void NameCouponPackage(uint buyLimit, uint bought)
		{
			// A limit of 0 leaves no package row at all, which the code treats as the coupon not
			// being on sale.
			MasterShopPackageBase[] packages = buyLimit == 0 ? new MasterShopPackageBase[0] : new[] { new MasterShopPackageBase { ID = 6, LimitGroupID = 60, BuyLimitCount = buyLimit } };
			MasterTable.Instance.master_shop_package = packages;
			Singleton<CashShopManager>.Instance.InitData();
			Singleton<CashShopManager>.Instance.buy_packages = new[] { new WasObject_BuyPackages { package_master_id = 6, limit_group_id = 60, count = bought } };
		}

		[Fact]
		public void AFreeRenameFromTheProfileSendsTheNewNameAndShowsIt()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(FamilyGrades.ProfilePopup(), Prefab.InfoPopup(), Prefab.Make<UserNameInputPopup>()))
			{
				// The reply is scripted before the rename, and it carries a free-change count of
				// 0.
				server.Reply(WASPacket.WASAPI.CHANGE_USER_NICKNAME, "{\"account\":{\"account_idx\":1001,\"user_nickname\":\"Michael\",\"nickname_change_count\":0},\"league\":{\"account_idx\":1001,\"user_nickname\":\"Michael\",\"league_master_id\":3}}");
				UserProfilePopup profile = OpenOwnProfile(screen, server, 1);
				// The profile lookup asks for the player's own account, 1001.
				Assert.Equal(1001, (int)server.RequestsOf(WASPacket.WASAPI.GET_USER_INFO)[0]["target_account_idx"]);
				Assert.True(profile.ChangeNameUI.activeSelf);

				profile.OnChangeNickName();
				Game.RunUntil(() => screen.OpenedInfo("Label_NameChange_Have") != null);
				screen.OpenedInfo("Label_NameChange_Have").OnButton1Click();
				Game.RunUntil(() => screen.Opened<UserNameInputPopup>() != null);
				UserNameInputPopup input = screen.Opened<UserNameInputPopup>();
				input.input.value = "Michael";
				input.OnChange();
				// A non-empty name enables OK, so submitting goes on to the final confirmation.
				Assert.True(input.okButton.isEnabled);
				input.OnSubmit();
				Game.RunUntil(() => screen.OpenedInfo("Label_NameChange_Confirm") != null);
				screen.OpenedInfo("Label_NameChange_Confirm").OnButton1Click();
				Game.RunUntil(() => profile.labelName.text == "Michael");

				Assert.Equal("Michael", (string)server.RequestsOf(WASPacket.WASAPI.CHANGE_USER_NICKNAME)[0]["user_nickname"]);
				Assert.Equal("Michael", LocalUserData.Instance.user_nickname);
				Assert.Contains("Label_Complete_ChangeNickName", screen.Notices);
				Assert.False(MafiaPlayerPrefs.HasKey("CheckChangeNickNameIndicator"));
			}
		}

		[Theory]
		[InlineData(0u, 0u, 0u, DefsEnum.InfoPopupType.OK, "Label_NameChange_Not_On_Sale", null)]
		[InlineData(0u, 1u, 1u, DefsEnum.InfoPopupType.OK, "Label_NameChange_AlreadyBuy", null)]
		[InlineData(0u, 1u, 0u, DefsEnum.InfoPopupType.YES_NO, "Label_NameChange_No", "CashShopPopup")]
		public void WithoutAFreeRenameTheNameCouponIsOfferedWhileOnSale(uint freeChanges, uint couponLimit, uint couponsBought, DefsEnum.InfoPopupType type, string message, string next)
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(FamilyGrades.ProfilePopup()))
			{
				UserProfilePopup profile = OpenOwnProfile(screen, server, freeChanges);
				NameCouponPackage(couponLimit, couponsBought);

				profile.OnChangeNickName();
				InfoPopupData info = screen.LastInfo;
				if (info.btn1CallBack != null)
					info.btn1CallBack();

				Assert.Equal(type, info.popupType);
				Assert.Equal(message, info.infoText);
				// "none" keeps null out of WasRequested, so only the third case must have asked
				// for a popup.
				Assert.Equal(next != null, screen.WasRequested(next ?? "none"));
				Assert.Empty(server.RequestsOf(WASPacket.WASAPI.CHANGE_USER_NICKNAME));
			}
		}

		[Fact]
		public void AnEmptyNameCannotBeSubmitted()
		{
			Game.Reset();
			using (WasServer server = new WasServer())
			using (Popups screen = new Popups(Prefab.Make<UserNameInputPopup>()))
			{
				PopupManager.Open<UserNameInputPopup>();
				Game.RunUntil(() => screen.Opened<UserNameInputPopup>() != null);
				UserNameInputPopup input = screen.Opened<UserNameInputPopup>();

				input.input.value = "";
				input.OnChange();
				input.OnSubmit();
				// A few frames give any late popup or request time to appear before the checks.
				Game.Frames(5);

				Assert.False(input.okButton.isEnabled);
				Assert.Null(screen.LastInfo);
				Assert.Empty(server.Requests);
			}
		}
	}
}
