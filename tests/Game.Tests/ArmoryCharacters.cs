/*
 * Tests the character screens: buying a gem-priced costume through CharacterCostumeCell,
 * re-binding a cell to another costume, a level-up reply in CharInfoBox that arrives after the box
 * has moved on, and MasterTable's character level cap. Taps are stood in for by calling button
 * callbacks directly. A confirmation is answered by calling btn1CallBack on the popup data
 * recorded by world.Popups. Game.RunUntil or Game.Settle then pumps the game until the server
 * reply has been handled.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryCharacters
	{
		/// <summary>
		/// Replaces master_costume, the league and the character list outright, giving character 7
		/// one costume and making the player own that character. Set user_gem before or after
		/// calling this, because this helper does not touch it.
		/// </summary>
		static CharacterCostumeCell CostumeCell(uint costumeID, uint gemPrice)
		{
			MasterTable.Instance.master_costume = new[] { new MasterCharacterCostumeInfo { ID = costumeID, CharacterID_TCharacter_CharacterID = 7, Category = "Head", Name = "Costume_Hat" } };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.league = new WASObjectLeague();
			user.character = new[] { new WASObject_CharacterInfo { character_master_id = 7 } };

			CharacterCostumeCell cell = Prefab.Make<CharacterCostumeCell>();
			cell.gameObject.SetActive(true);
			cell.SetCell(new CharacterCostumeCellData(new MasterShop_Costume { ID = costumeID, ID_TCostume_ID = costumeID, Name = "Costume_Hat", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, Price = gemPrice }));
			return cell;
		}

		[Fact]
		public void BuyingACostumeWithGemsSendsTheShopItemAndTheCellThenOffersToWearIt()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				Singleton<LocalUserData>.Instance.user_gem = 100;
				CharacterCostumeCell cell = CostumeCell(31, 60);
				world.Server.Reply(WASPacket.WASAPI.BUY_COSTUME, "{\"costume\":[{\"costume_master_id\":31,\"character_master_id\":7}],\"user\":{\"user_gem\":40}}");

				// The tap opens an InfoPopup asking to confirm. Calling its first button's
				// callback confirms the purchase. Once the reply has been handled, a
				// SimpleInfoPopup is requested, and that is what the loop waits for.
				cell.buyButton.CallBack();
				((InfoPopupData)world.Popups.DataOf("InfoPopup")).btn1CallBack();
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				Assert.Equal(31, (int)world.Server.RequestsOf(WASPacket.WASAPI.BUY_COSTUME)[0]["shop_costume_master_id"]);
				// 40 equals both the reply's user_gem and 100 minus the price of 60, so this
				// assert alone does not show which of the two the cell uses.
				Assert.Equal(40u, Singleton<LocalUserData>.Instance.user_gem);
				Assert.True(cell.equipButton.gameObject.activeSelf);
				Assert.False(cell.buyButton.gameObject.activeSelf);
			}
		}

		[Fact]
		public void WithTooFewGemsTheBuyButtonOffersTheGemShopInsteadOfTheCostume()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				// 59 gems is one short of the price of 60, so the tap opens the not-enough-cash
				// offer rather than the purchase question, and no other popup is requested.
				Singleton<LocalUserData>.Instance.user_gem = 59;
				CharacterCostumeCell cell = CostumeCell(31, 60);

				cell.buyButton.CallBack();

				InfoPopupData offer = (InfoPopupData)world.Popups.DataOf("InfoPopup");
				Assert.Equal("Info_Msg_NotEnoughCash", offer.infoText);
				Assert.Single(world.Popups.Requested);
			}
		}

		[Fact]
		public void ASecondTapWhileThePurchaseIsAskedOpensNothingUntilTheQuestionCloses()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				Singleton<LocalUserData>.Instance.user_gem = 100;
				CharacterCostumeCell cell = CostumeCell(31, 60);

				cell.buyButton.CallBack();
				// While the first question is still open, the second tap requests nothing. Calling
				// callbackCloseEnd on the recorded request stands for that popup finishing its
				// close, after which a tap asks again, giving two InfoPopup requests.
				cell.buyButton.CallBack();
				Assert.Single(world.Popups.Requested);

				world.Popups.Requested[0].callbackCloseEnd(null);
				cell.buyButton.CallBack();
				Assert.Equal(2, world.Popups.Requested.FindAll(p => p.id == "InfoPopup").Count);
			}
		}

		[Fact]
		public void ACellHiddenForAHiddenCostumeShowsAgainWhenReboundToAVisibleOne()
		{
			using (new ArmoryWorld())
			{
				CharacterCostumeCell cell = CostumeCell(31, 60);
				// Binding a costume with Hide = 1 deactivates the whole cell. The re-bind below
				// must turn the cell back on and show the buy button again.
				cell.SetCell(new CharacterCostumeCellData(new MasterShop_Costume { ID = 32, ID_TCostume_ID = 32, Name = "Costume_Secret", Hide = 1 }));
				Assert.False(cell.gameObject.activeSelf);

				cell.SetCell(new CharacterCostumeCellData(new MasterShop_Costume { ID = 31, ID_TCostume_ID = 31, Name = "Costume_Hat", PriceType = (uint)DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, Price = 60 }));

				Assert.True(cell.gameObject.activeSelf);
				Assert.True(cell.buyButton.gameObject.activeSelf);
			}
		}

		[Fact]
		public void ALevelUpReplyArrivingAfterAnUnownedCharacterIsShownStillUpdatesTheRaisedOne()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				// Character 7 has levels 1 and 2, so a level-up exists. Character 8, at index 2,
				// is not in user.character, so it is the unowned character shown at 480.
				MasterTable.Instance.master_character_client = new[]
				{
					new MasterCharacterInfo { CharacterID = 7, Level = 1, UnlockUserLevel = 1 },
					new MasterCharacterInfo { CharacterID = 7, Level = 2, UnlockUserLevel = 1 },
					new MasterCharacterInfo { CharacterID = 8, Level = 1, UnlockUserLevel = 1 },
				};
				WASObject_CharacterInfo owned = new WASObject_CharacterInfo { character_master_id = 7, character_level = 1, character_stats = new WAS_CharacterStat(), member_bonus_stats = new WAS_CharacterStat(), talent_bonus_stats = new WAS_CharacterStat(), family_bonus_stats = new WAS_CharacterStat() };
				Singleton<LocalUserData>.Instance.character = new[] { owned };
				Singleton<LocalUserData>.Instance.member_collection = new WASObject_MemberCollection[0];
				Singleton<LocalUserData>.Instance.talent = new WASObject_Talent[0];
				world.Server.Reply(WASPacket.WASAPI.LEVEL_UP_CHARACTER, "{\"character\":[{\"character_master_id\":7,\"character_level\":2}]}");
				CharInfoBox box = Prefab.Make<CharInfoBox>(active: true);
				box.SetCharacterInfo(owned, null);
				uint updated = 0;
				RadioStation.OnSpecifiedCharacterUpdate += id => updated = id;

				// The level-up request is sent first, then the box is switched to unowned
				// character 8 before Game.Settle lets the reply be handled. The asserts show that
				// the update event still names 7, the character that was raised, and that the
				// level-up effect still turns on.
				box.OnLevelUpButton();
				box.SetCharacterInfo(MasterTable.Instance.master_character_client[2]);
				Game.Settle();

				Assert.Equal(7u, updated);
				Assert.True(box.levelUpEffect.activeSelf);
			}
		}

		/// <summary>
		/// In the table, levels 3, 4 and 5 unlock at player levels 3, 5 and 6. At player level 4
		/// the highest unlocked level is 3, and one more gives 4. At player level 9 every level is
		/// unlocked, and one more would be 6, which character_max_level caps at 5.
		/// </summary>
		[Theory]
		[InlineData(4u, 4u)]
		[InlineData(9u, 5u)]
		public void ACharacterCanBeRaisedOneLevelPastWhatThePlayersLevelUnlocksUpToTheGlobalMaximum(uint userLevel, uint maxLevel)
		{
			using (new ArmoryWorld())
			{
				MasterTable.Instance.master_character_client = new[]
				{
					new MasterCharacterInfo { CharacterID = 7, Level = 1, UnlockUserLevel = 1 },
					new MasterCharacterInfo { CharacterID = 7, Level = 2, UnlockUserLevel = 1 },
					new MasterCharacterInfo { CharacterID = 7, Level = 3, UnlockUserLevel = 3 },
					new MasterCharacterInfo { CharacterID = 7, Level = 4, UnlockUserLevel = 5 },
					new MasterCharacterInfo { CharacterID = 7, Level = 5, UnlockUserLevel = 6 },
				};
				Singleton<GlobalValue>.Instance.character_max_level = 5;

				Assert.Equal(maxLevel, MasterTable.Instance.GetCharacterMaxLevel(7, userLevel));
			}
		}
	}
}
