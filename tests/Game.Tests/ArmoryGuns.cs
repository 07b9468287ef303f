/*
 * Tests the gun screens: equipping a gun into a slot, equipping an add-on, swapping levels between
 * two guns, an error reply to a level-up, and MasterTable's card and gold arithmetic. The helpers
 * seed master rows and the player's guns, build popups with Prefab.Popup, and stand in for taps
 * and confirmations by calling handlers and captured callbacks. Each test registers the server's
 * reply before the action, reads the sent request back as JSON, and pumps the game with
 * Game.RunUntil until a notice or a changed value appears.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryGuns
	{
		/// <summary>
		/// Adds one master row whose ID is id * 100 + level, so gun 101 at level 3 gets row 10103.
		/// The single rarity row (ID 1, MaxLevel 10, SwapConditionLevel 3) is added only when the
		/// rarity table is empty. Both gun lists grow by concatenation, so a test can own several
		/// guns. master_gun_rarity and master_gun_client must already be arrays, possibly empty,
		/// not null.
		/// </summary>
		static WAS_GunInfo OwnGun(uint id, uint level)
		{
			if (MasterTable.Instance.master_gun_rarity.Length == 0)
				MasterTable.Instance.master_gun_rarity = new[] { new MasterGunRarity { ID = 1, Rarity = "Common", MaxLevel = 10, SwapConditionLevel = 3 } };
			MasterTable.Instance.master_gun_client = MasterTable.Instance.master_gun_client.Concat(new MasterGunInfo { ID = id * 100 + level, GunID = id, Level = level, Rarity_TGunRarity_ID = 1 });
			WAS_GunInfo gun = new WAS_GunInfo { gun_master_id = id, gun_level = level, gun_rarity_master_id = 1 };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.gun = (user.gun ?? new WAS_GunInfo[0]).Concat(gun);
			return gun;
		}

		// A gun icon without its score label: the score needs the whole armory's data.
		static GunIcon Icon(WAS_GunInfo gun)
		{
			GunIcon icon = Prefab.Make<GunIcon>(null, true);
			icon.labelDPS = null;
			icon.UpdateGunIcon(gun);
			return icon;
		}

		[Fact]
		public void EquippingAGunInTheSecondSlotSendsItAndTheReplyMakesItTheSecondGun()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				OwnGun(101, 3);
				WAS_GunInfo chosen = OwnGun(102, 5);
				// Gun 101 already fills slot 1, so the chosen gun goes into slot 2, picked by
				// OnSelectSlot2 below.
				Singleton<LocalUserData>.Instance.gun_master_id1 = 101;
				GunIcon icon = Icon(chosen);
				// The equipped-gun view is given the chosen icon before the popup opens.
				// OnOpenEnter followed by OnOpenEnd walks the popup through its opening sequence.
				GunEquipPopup popup = Prefab.Popup<GunEquipPopup>(p => p.equippedGun.prefabGunIcon = icon);
				popup.OnOpenEnter(icon, () => { });
				popup.OnOpenEnd();
				world.Server.Reply(WASPacket.WASAPI.EQUIP_GUN, "{\"user\":{\"gun_master_id1\":101,\"gun_master_id2\":102}}");

				popup.OnSelectSlot2();
				popup.OnEquipGun();
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				LitJson.JsonData request = world.Server.RequestsOf(WASPacket.WASAPI.EQUIP_GUN)[0];
				Assert.Equal(102, (int)request["gun_master_id"]);
				Assert.Equal((int)GunSlot.Slot2, (int)request["gun_position"]);
				// Assert.Same shows that the reply's gun_master_id2 of 102 resolves to the very
				// WAS_GunInfo object already in user.gun, not to a new copy.
				Assert.Same(chosen, Singleton<LocalUserData>.Instance.selectedShooterGun2);
				Assert.Equal("Label_Notification_Gun_Change", world.Popups.LastNotice);
			}
		}

		[Fact]
		public void EquippingAnAddOnWhileACardOfAnUnownedGunIsShownFinishesTheEquip()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_GunInfo gun = OwnGun(101, 3);
				// The card shown comes from master data for gun 102, which the player does not
				// own, and it is on screen while the add-on is equipped to owned gun 101. The test
				// passes once the equipped notice appears.
				GunIcon unowned = Prefab.Make<GunIcon>(null, true);
				unowned.labelDPS = null;
				unowned.UpdateGunIcon(new MasterGunInfo { ID = 10201, GunID = 102, Level = 1, Rarity_TGunRarity_ID = 1 });
				WAS_GunAddOn addOn = new WAS_GunAddOn { gun_addon_master_id = 7 };
				Singleton<LocalUserData>.Instance.gun_addon = new WAS_GunAddOn[0];
				GunAddOnSelectPopup popup = Prefab.Popup<GunAddOnSelectPopup>();
				popup.OnOpenEnter(new GunAddOnEquipInfo(gun, GunAddOnSlotNumber.Slot1), () => { });
				popup.OnSelectAddOnCell(Prefab.Make<GunAddOnSelectCell>(null, true), addOn);
				world.Server.Reply(WASPacket.WASAPI.EQUIP_GUN_ADDON, "{\"gun\":[{\"gun_master_id\":101,\"gun_level\":3,\"gun_addon_master_id1\":7}]}");

				popup.SendEquipGunAddOn();
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				Assert.Equal("Label_Add_On_Equipped", world.Popups.LastNotice);
			}
		}

		static GunLevelSwapPopup SwapPopup()
		{
			// Both sides start with score-less icons holding no gun, and OnOpenEnter fills them in
			// later.
			return Prefab.Popup<GunLevelSwapPopup>(p =>
			{
				p.LeftGun = Icon(null);
				p.RightGun = Icon(null);
			});
		}

		/// <summary>
		/// The player level must reach gun_level_swap_level_condition of 10. There is one cost row,
		/// for rarity 1, with a DM price of 300. The helper sets the player's level, DM and swap
		/// coupons.
		/// </summary>
		static void SwapRules(uint userLevel, uint dm, uint coupons)
		{
			Singleton<GlobalValue>.Instance.gun_level_swap_level_condition = 10;
			MasterTable.Instance.master_gun_level_swap = new[] { new MasterGunLevelSwap { Rarity = 1, LevelGap = 5, DM = 300 } };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.user_level = userLevel;
			user.user_dm = dm;
			user.gun_level_swap_coupon = coupons;
		}

		static void PickSwapPartner(ArmoryWorld world, GunLevelSwapPopup popup, uint gunID)
		{
			// Opens the gun chooser, then confirms it at once through the callBackConfirm captured
			// in its popup data, passing a one-entry list that names the partner gun.
			popup.OnSelectSwapGun();
			GunSelectPopupData select = (GunSelectPopupData)world.Popups.DataOf("GunSelectPopup");
			select.callBackConfirm(new System.Collections.Generic.List<GunSelectInfo> { new GunSelectInfo(gunID, 1) });
		}

		[Fact]
		public void SwappingLevelsAfterConfirmingSendsBothGunsAndTheReplyCarriesTheNewLevels()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_GunInfo high = OwnGun(101, 7);
				OwnGun(102, 3);
				// Player level 12 meets the condition of 10, 1000 DM covers the 300 price, and one
				// coupon is available, so the swap button is enabled.
				SwapRules(12, 1000, 1);
				GunLevelSwapPopup popup = SwapPopup();
				popup.OnOpenEnter(high, () => { });
				PickSwapPartner(world, popup, 102);
				Assert.True(popup.SwapBtn.isEnabled);
				world.Server.Reply(WASPacket.WASAPI.SWAP_GUN_LEVEL, "{\"gun\":[{\"gun_master_id\":101,\"gun_level\":3},{\"gun_master_id\":102,\"gun_level\":7}],\"user\":{\"user_dm\":700,\"gun_level_swap_coupon\":0}}");

				popup.OnSwap();
				((InfoPopupData)world.Popups.DataOf("InfoPopup")).btn1CallBack();
				// Only the reply sets the coupon count to 0, so this waits until the reply has
				// been handled.
				Game.RunUntil(() => Singleton<LocalUserData>.Instance.gun_level_swap_coupon == 0);

				LitJson.JsonData request = world.Server.RequestsOf(WASPacket.WASAPI.SWAP_GUN_LEVEL)[0];
				Assert.Equal(101, (int)request["gun_master_id1"]);
				Assert.Equal(102, (int)request["gun_master_id2"]);
				Assert.Equal(3u, Singleton<LocalUserData>.Instance.GetGunInfo(101).gun_level);
				// 700 equals both 1000 minus the 300 price and the reply's user_dm.
				Assert.Equal(700u, Singleton<LocalUserData>.Instance.user_dm);
			}
		}

		[Fact]
		public void AfterASwapTheHighGunsEmptyGaugeRefillsToItsNewCount()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_GunInfo high = OwnGun(101, 7);
				high.gun_max_count = 4;
				OwnGun(102, 3);
				SwapRules(12, 1000, 1);
				GunLevelSwapPopup popup = SwapPopup();
				popup.OnOpenEnter(high, () => { });
				PickSwapPartner(world, popup, 102);
				// After the swap, the high gun is at level 3 with gun_count 2 of gun_max_count 4.
				// ActionLeftUI should therefore move the left bar to 2 / 4 = 0.5, and the loop
				// waits for exactly that float.
				world.Server.Reply(WASPacket.WASAPI.SWAP_GUN_LEVEL, "{\"gun\":[{\"gun_master_id\":101,\"gun_level\":3,\"gun_count\":2,\"gun_max_count\":4},{\"gun_master_id\":102,\"gun_level\":7}],\"user\":{\"user_dm\":700,\"gun_level_swap_coupon\":0}}");
				popup.OnSwap();
				((InfoPopupData)world.Popups.DataOf("InfoPopup")).btn1CallBack();
				Game.RunUntil(() => Singleton<LocalUserData>.Instance.gun_level_swap_coupon == 0);

				popup.SwapEffect.ActionLeftUI();
				Game.RunUntil(() => popup.SwapEffect.LeftProgress.progressBar.value == 0.5f);
			}
		}

		[Theory]
		[InlineData(1000u, 0u, 3u, "Label_SwapGunLevel_Not_Enough_Ticket_Resource")]
		[InlineData(1000u, 1u, 0u, "Label_SwapGun_Not_Selected")]
		[InlineData(299u, 1u, 3u, "Label_SwapGunLevel_Not_Enough_DM_Resource")]
		public void ASwapThatCannotBeMadeKeepsTheButtonGreyAndSaysWhy(uint dm, uint coupons, uint partnerLevel, string notice)
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_GunInfo high = OwnGun(101, 7);
				SwapRules(12, dm, coupons);
				GunLevelSwapPopup popup = SwapPopup();
				popup.OnOpenEnter(high, () => { });
				// A partner level of 0 leaves the popup without a partner. The other rows own gun
				// 102 at level 3 and pick it.
				if (partnerLevel > 0)
				{
					OwnGun(102, partnerLevel);
					PickSwapPartner(world, popup, 102);
				}

				// Every row passes the player-level condition (12 >= 10), so each one fails on a
				// single thing: no coupon, no partner chosen, or 299 DM against the 300 price.
				popup.OnImpossibleSwapState();

				Assert.False(popup.SwapBtn.isEnabled);
				Assert.Equal(notice, world.Popups.LastNotice);
			}
		}

		[Fact]
		public void AnErrorReplyToAGunLevelUpShowsTheServersMessageAndLeavesTheGun()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_GunInfo gun = OwnGun(101, 3);
				// The reply carries an error block with errmessage. The packet is built and sent
				// directly, with a success handler that records whether it ran.
				world.Server.Reply(WASPacket.WASAPI.LEVEL_UP_GUN_WILDCARD, "{\"error\":{\"errno\":21,\"type\":1,\"errmessage\":\"not enough gold\"},\"gun\":[]}");
				WAS_LEVEL_UP_GUN_WILDCARD packet = new WAS_LEVEL_UP_GUN_WILDCARD();
				packet.reqData.gun_master_id = 101;
				bool succeeded = false;
				packet.resWasDataSuccessFn += p => succeeded = true;

				packet.Send();
				Game.RunUntil(() => world.Popups.WasRequested<InfoPopup>());

				// The error text shown is the server's errmessage. The success handler never runs,
				// and Assert.Same shows that gun 101 is still the original object.
				Assert.Equal("not enough gold", ((InfoPopupData)world.Popups.DataOf("InfoPopup")).infoText);
				Assert.False(succeeded);
				Assert.Same(gun, Singleton<LocalUserData>.Instance.GetGunInfo(101));
			}
		}

		/// <summary>
		/// Level 1 needs 2 cards and 100 gold, level 2 needs 4 cards and 200 gold, and level 3 is
		/// the last row. With 1 card, nothing beyond level 1 is reachable, and the gold from level
		/// 1 up to level 0 is 0. With 7 cards, 2 lift the gun to level 2 and 4 more to level 3, and
		/// the gold is 100 + 200 = 300.
		/// </summary>
		[Theory]
		[InlineData(1u, 1u, 1u, 0u)]
		[InlineData(1u, 7u, 3u, 300u)]
		public void CardsReachUpToTheLevelTheyRunShortAtOrTheMaxLevelAndGoldCoversEachStepOnTheWay(uint level, uint cards, uint reachable, uint gold)
		{
			using (new ArmoryWorld())
			{
				MasterTable.Instance.master_gun_level = new[]
				{
					new MasterGunLevelInfo { GunLevel = 1, CardsCommon = 2, GoldCommon = 100 },
					new MasterGunLevelInfo { GunLevel = 2, CardsCommon = 4, GoldCommon = 200 },
					new MasterGunLevelInfo { GunLevel = 3 },
				};

				Assert.Equal(reachable, MasterTable.Instance.GetGunUpgradableLevel(GunGrade.Common, level, cards));
				Assert.Equal(gold, MasterTable.Instance.GetGunUpgradeGold(GunGrade.Common, level, reachable - 1));
			}
		}
	}
}
