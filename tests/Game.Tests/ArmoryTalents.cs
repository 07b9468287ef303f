/*
 * Tests the talent page: spending points by clicking, the apply and reset requests, the per-talent
 * and per-player caps, and rows that open once enough points are spent above them. TalentPage
 * replaces master_talent, builds the grid with its cells and opens the given page. Button picks a
 * row's button by its index in cellList, and Click presses it repeatedly, one press per point.
 * Server tests register the reply, call the grid's send method, and pump the game until a notice
 * or the user's talent data changes.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryTalents
	{
		static CharacterTalentGrid TalentPage(uint page, params MasterTalent[] talents)
		{
			MasterTable.Instance.master_talent = talents;
			CharacterTalentGrid grid = Prefab.Make<CharacterTalentGrid>();
			Prefab.Cells<CharacterTalentGridCell>(grid);
			grid.gameObject.SetActive(true);
			grid.InitTalent(page);
			return grid;
		}

		static MasterTalent Talent(uint id, uint maxPoint, uint needPoint = 0)
		{
			// Order equals ID, so rows follow ascending IDs. A needPoint of 0 means the row is
			// open from the start.
			return new MasterTalent { ID = id, Order = id, MaxPoint = maxPoint, NeedPoint = needPoint, Name = "Talent_" + id, ValueDesc = "{0}" };
		}

		static CharacterTalentGridCellButton Button(CharacterTalentGrid grid, int row)
		{
			return ((CharacterTalentGridCell)grid.cellList[row]).cellButtons;
		}

		static void Click(CharacterTalentGridCellButton button, int times)
		{
			for (int i = 0; i < times; i++)
				button.OnClickButton();
		}

		[Fact]
		public void SpendingPointsAndApplyingSendsTheNewCountsAndTheReplyKeepsThem()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				LocalUserData user = Singleton<LocalUserData>.Instance;
				user.user_talent_point = 3;
				user.talent = new WASObject_Talent[0];
				CharacterTalentGrid grid = TalentPage(1, Talent(11, 5));
				world.Server.Reply(WASPacket.WASAPI.APPLY_TALENT, "{\"talent\":[{\"talent_page\":1,\"talent_master_id\":11,\"talent_point\":2}]}");

				// Two clicks on a talent with a maximum of 5, with 3 points available, enable
				// Apply. After the reply, "1" remains (3 - 2) and Apply is disabled again.
				Click(Button(grid, 0), 2);
				Assert.True(grid.buttonApply.isEnabled);
				grid.SendApplyTalent();
				Game.RunUntil(() => world.Popups.WasRequested<SimpleInfoPopup>());

				LitJson.JsonData request = world.Server.RequestsOf(WASPacket.WASAPI.APPLY_TALENT)[0];
				Assert.Equal(1, (int)request["talent_page"]);
				Assert.Equal(11, (int)request["apply_talent"][0]["talent_master_id"]);
				Assert.Equal(2, (int)request["apply_talent"][0]["talent_point"]);
				Assert.Equal(2u, user.GetTalentInfo(1, 11).talent_point);
				Assert.Equal("1", grid.labelRemainTalentPoint.text);
				Assert.False(grid.buttonApply.isEnabled);
			}
		}

		/// <summary>
		/// With 2 points and a maximum of 5, four clicks spend only 2. With 9 points and a maximum
		/// of 3, they spend 3 and leave 6.
		/// </summary>
		[Theory]
		[InlineData(2u, 5u, 2u)]
		[InlineData(9u, 3u, 3u)]
		public void ATalentTakesNoMorePointsThanThePlayerHasOrItsOwnMaximum(uint points, uint talentMax, uint spent)
		{
			using (new ArmoryWorld())
			{
				Singleton<LocalUserData>.Instance.user_talent_point = points;
				Singleton<LocalUserData>.Instance.talent = new WASObject_Talent[0];
				CharacterTalentGrid grid = TalentPage(0, Talent(11, talentMax));

				Click(Button(grid, 0), 4);

				Assert.Equal(spent.ToString(), grid.labelTalentPoint.text);
				Assert.Equal((points - spent).ToString(), grid.labelRemainTalentPoint.text);
			}
		}

		[Fact]
		public void ARowOpensOnlyOnceEnoughPointsAreSpentAboveIt()
		{
			using (new ArmoryWorld())
			{
				Singleton<LocalUserData>.Instance.user_talent_point = 5;
				Singleton<LocalUserData>.Instance.talent = new WASObject_Talent[0];
				// Talent 12 needs 2 points spent above it. One click on row 0 is not enough, and
				// the second click opens row 1.
				CharacterTalentGrid grid = TalentPage(0, Talent(11, 5), Talent(12, 5, 2));
				Assert.False(Button(grid, 1).buttonTalent.isEnabled);

				Click(Button(grid, 0), 1);
				Assert.False(Button(grid, 1).buttonTalent.isEnabled);
				Click(Button(grid, 0), 1);

				Assert.True(Button(grid, 1).buttonTalent.isEnabled);
			}
		}

		[Fact]
		public void ResettingAPageSendsItAndTheReplyGivesEveryPointBack()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				LocalUserData user = Singleton<LocalUserData>.Instance;
				user.user_talent_point = 4;
				// With 3 points already in talent 11, the remaining label reads 1, so
				// user_talent_point of 4 is treated here as the total and not as unspent points.
				// After the reset reply empties the talent list, one more frame is pumped before
				// the label is read, and it reads 4.
				user.talent = new[] { new WASObject_Talent { talent_page = 1, talent_master_id = 11, talent_point = 3 } };
				CharacterTalentGrid grid = TalentPage(1, Talent(11, 5));
				Assert.Equal("1", grid.labelRemainTalentPoint.text);
				world.Server.Reply(WASPacket.WASAPI.RESET_TALENT, "{\"talent\":[]}");

				grid.SendResetTalent();
				Game.RunUntil(() => user.talent.Length == 0);
				Game.Frames(1);

				Assert.Equal(1, (int)world.Server.RequestsOf(WASPacket.WASAPI.RESET_TALENT)[0]["talent_page"]);
				Assert.Equal("4", grid.labelRemainTalentPoint.text);
			}
		}
	}
}
