/*
 * Drives the garage's car skin cells against ArmoryWorld's fake server and popup recorder. Garage
 * rewrites the shared master tables and the LocalUserData singleton, so each test calls it inside
 * its own ArmoryWorld before building any cell. SkinCell then builds one cell for one skin, and
 * the tests cover equipping, the three status pages, buying from the shop and clearing cells when
 * the car changes.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryCars
	{
		/// <summary>
		/// Car 3 has skins 21, 22 and 23. Only 23 is sold, as shop item 90 for 500 gold, locked
		/// until unlockLeague. The user is in league 2, drives car 3 with skin 21 equipped, and
		/// owns exactly the skins in ownedSkins.
		/// </summary>
		static void Garage(uint unlockLeague, params uint[] ownedSkins)
		{
			MasterTable.Instance.master_car_skin = new[]
			{
				new MasterCarSkinInfo { ID = 21, CarID_TCar_CarID = 3 },
				new MasterCarSkinInfo { ID = 22, CarID_TCar_CarID = 3 },
				new MasterCarSkinInfo { ID = 23, CarID_TCar_CarID = 3 },
			};
			MasterTable.Instance.master_shop_car_skin = new[] { new MasterShop_CarSkin { ID = 90, CarSkinID_TCarSkin_ID = 23, Name = "Skin_Gold", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD, Price = 500, UnlockLeague = unlockLeague } };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.league = new WASObjectLeague { league_master_id = 2 };
			user.car_master_id = 3;
			user.car = new[] { new WAS_CarInfo { car_master_id = 3, car_skin_master_id = 21 } };
			user.car_skin = System.Array.ConvertAll(ownedSkins, id => new WASObject_CarSkin { car_skin_master_id = id, car_master_id = 3 });
		}

		/// <summary>
		/// The status selector gets three choices before SetCell because the tests read its index
		/// as 0, 1 or 2. The cell is activated before SetCell is called.
		/// </summary>
		static CarSkinButton SkinCell(uint skinID)
		{
			CarSkinButton cell = Prefab.Make<CarSkinButton>();
			cell.grid = Prefab.Make<GridBase>(cell.transform, true);
			Prefab.Choices(cell.statusSelector, 3);
			cell.gameObject.SetActive(true);
			cell.SetCell(new CarSkinButtonData(skinID, false));
			return cell;
		}

		[Fact]
		public void EquippingAnOwnedSkinSendsTheCarAndSkinAndTheCellThenShowsItInUse()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				// Skin 21 is equipped and 22 is owned, so the cell for 22 starts with its select
				// button enabled. The queued CHANGE_CAR reply puts skin 22 on car 3.
				Garage(0, 21, 22);
				CarSkinButton cell = SkinCell(22);
				Assert.True(cell.carSelectButton.isEnabled);
				world.Server.Reply(WASPacket.WASAPI.CHANGE_CAR, "{\"user\":{\"car_master_id\":3},\"car\":[{\"car_master_id\":3,\"car_skin_master_id\":22}]}");

				cell.OnEquip();
				// The exchange counts as done once the simple info popup is requested. After that
				// the test checks the sent body, the user data the reply updated and the cell's
				// in-use state.
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				LitJson.JsonData request = world.Server.RequestsOf(WASPacket.WASAPI.CHANGE_CAR)[0];
				Assert.Equal(3, (int)request["car_master_id"]);
				Assert.Equal(22, (int)request["car_skin_master_id"]);
				Assert.Equal(22u, Singleton<LocalUserData>.Instance.GetCurrentCar().car_skin_master_id);
				Assert.True(cell.objectCheck.activeSelf);
				Assert.False(cell.carSelectButton.isEnabled);
				Assert.Equal("Label_Notification_CarSkin_Change", world.Popups.LastNotice);
			}
		}

		/// <summary>
		/// Expected index: not owned and unlocked (league 0) gives 1 with price 500; not owned and
		/// locked (league 5, above the user's 2) gives 0; owned gives 2 whatever the league. Price
		/// reads 0 except on the sale page.
		/// </summary>
		[Theory]
		[InlineData(0u, false, 1)]
		[InlineData(5u, false, 0)]
		[InlineData(5u, true, 2)]
		public void ASkinCellOffersItForSaleShowsItsLeagueLockOrLetsItBeChosen(uint unlockLeague, bool owned, int shown)
		{
			using (new ArmoryWorld())
			{
				if (owned)
					Garage(unlockLeague, 21, 23);
				else
					Garage(unlockLeague, 21);

				CarSkinButton cell = SkinCell(23);

				Assert.Equal(shown, cell.statusSelector.SelectedIndex);
				Assert.Equal(shown == 1 ? 500u : 0u, cell.buyCarSkinButton.Price);
			}
		}

		[Fact]
		public void BuyingASkinAfterConfirmingSendsTheShopItemAndTheCellTurnsToChoose()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				Garage(0, 21);
				Singleton<LocalUserData>.Instance.user_gold = 800;
				CarSkinButton cell = SkinCell(23);
				// Gold goes from 800 to 300 through the reply, which also adds 23 to the owned
				// skins. The request must name shop item 90, not skin 23.
				world.Server.Reply(WASPacket.WASAPI.BUY_CAR_SKIN, "{\"car_skin\":[{\"car_skin_master_id\":21,\"car_master_id\":3},{\"car_skin_master_id\":23,\"car_master_id\":3}],\"user\":{\"user_gold\":300}}");

				cell.buyCarSkinButton.CallBack();
				((InfoPopupData)world.Popups.DataOf("InfoPopup")).btn1CallBack();
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				Assert.Equal(90, (int)world.Server.RequestsOf(WASPacket.WASAPI.BUY_CAR_SKIN)[0]["shop_car_skin_master_id"]);
				Assert.Equal(300u, Singleton<LocalUserData>.Instance.user_gold);
				Assert.Equal(2, cell.statusSelector.SelectedIndex);
			}
		}

		[Fact]
		public void ShowingAnUnownedCarAfterAnOwnedOneWithShopSkinsLeavesNoSkinCellsOfTheFirst()
		{
			using (new ArmoryWorld())
			{
				Garage(0, 21);
				// Car 3 gets a default skin and a shop list while car 4 gets neither. Car 3
				// therefore yields two cells, and switching to car 4 must leave none behind.
				MasterTable.Instance.master_car_client = new[] { new MasterCarInfo { CarID = 3, Level = 1, DefaultSkin_TCarSkin_ID = 21 }, new MasterCarInfo { CarID = 4, Level = 1 } };
				MasterTableClassified.Instance.shop_car_skin_classified[3] = new System.Collections.Generic.List<MasterShop_CarSkin>(MasterTable.Instance.master_shop_car_skin);
				Prefab.Make<CarStand>(null, true);
				CarSkinInfo skins = Prefab.Make<CarSkinInfo>();
				Prefab.Choices(Prefab.Cells<CarSkinButton>(skins).statusSelector, 3);
				skins.gameObject.SetActive(true);
				skins.SetCarInfo(3);
				Assert.Equal(2, skins.cellList.Count);

				skins.SetCarInfo(4);

				Assert.Empty(skins.cellList);
			}
		}
	}
}
