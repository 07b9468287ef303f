/*
 * Tests member collections and the job member list. Tiers defines one collection group with two
 * tiers: 301, which needs members 41 and 42 at level 2, then 302, which needs them at level 4. Own
 * gives the player those members and records how many tiers are already collected. CollectionCell
 * wires the cell's member grid before the cell is shown. Each test binds group 1 to a cell and
 * checks whether the collect button and the completed marker show. When collecting, the test pumps
 * frames until the cell moves on to the next tier.
 */
using System.Collections.Generic;
using MAFIA.Member;
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryMembers
	{
		static List<MasterMemberCollection> Tiers()
		{
			MasterTable.Instance.master_member = new[]
			{
				new MasterMember { ID = 41, Grade = "Common" },
				new MasterMember { ID = 42, Grade = "Rare" },
			};
			return new List<MasterMemberCollection>
			{
				new MasterMemberCollection { CollectionID = 301, Group = 1, Level = 1, Func = "ATK", Name = "Collection_Crew", MemberID1 = 41, MemberLevel1 = 2, MemberID2 = 42, MemberLevel2 = 2 },
				new MasterMemberCollection { CollectionID = 302, Group = 1, Level = 2, Func = "ATK", Name = "Collection_Crew", MemberID1 = 41, MemberLevel1 = 4, MemberID2 = 42, MemberLevel2 = 4 },
			};
		}

		/// <summary>
		/// levels[i] belongs to member 41 + i, and a level of 0 leaves that member out. collected =
		/// n records collection 300 + n at level n in group 1, and 0 records none. For example,
		/// Own(2, 5, 5) owns both members at level 5 with tier 302 already collected.
		/// </summary>
		static void Own(uint collected, params uint[] levels)
		{
			LocalUserData user = Singleton<LocalUserData>.Instance;
			List<Member> members = new List<Member>();
			for (int i = 0; i < levels.Length; i++)
			{
				if (levels[i] > 0)
					members.Add(new Member { member_master_id = (uint)(41 + i), member_level = levels[i], member_max_count = 10 });
			}
			user.members = members.ToArray();
			user.member_collection = collected == 0 ? new WASObject_MemberCollection[0] : new[] { new WASObject_MemberCollection { collection_master_id = 300 + collected, collection_group = 1, collection_level = collected } };
		}

		static MemberCollectionCell CollectionCell()
		{
			MemberCollectionCell cell = Prefab.Make<MemberCollectionCell>();
			MemberCollectionInfo info = cell.memberCollectionInfo;
			// Fills the collection info's member grid with cells that each point back to that same
			// info, so that binding the collection can reach them.
			Prefab.Cells<MemberCollectionMemberInfoCell>(info.memberGrid, c => c.memberCollectionInfo = info);
			cell.gameObject.SetActive(true);
			return cell;
		}

		[Fact]
		public void CollectingACompleteCollectionSendsItAndTheCellMovesToTheNextTier()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				Own(0, 3, 2);
				MemberCollectionCell cell = CollectionCell();
				cell.SetCell(new KeyValuePair<uint, List<MasterMemberCollection>>(1, Tiers()));
				Assert.True(cell.memberCollectionInfo.buttonCollect.gameObject.activeSelf);
				world.Server.Reply(WASPacket.WASAPI.COMPLETE_MEMBER_COLLECTION, "{\"member_collection\":[{\"collection_master_id\":301,\"collection_group\":1,\"collection_level\":1}]}");

				cell.SendMemberCollect();
				// Once the reply records tier 301, the cell re-binds to tier 302. Its level-4
				// needs are not met by members at levels 3 and 2, so the collect button hides.
				Game.RunUntil(() => cell.memberCollectionInfo.CollectionID == 302);

				Assert.Equal(301, (int)world.Server.RequestsOf(WASPacket.WASAPI.COMPLETE_MEMBER_COLLECTION)[0]["member_collection_master_id"]);
				Assert.Equal(1u, Singleton<LocalUserData>.Instance.GetMemberCollectionInfo(1).collection_level);
				Assert.False(cell.memberCollectionInfo.buttonCollect.gameObject.activeSelf);
			}
		}

		/// <summary>
		/// First row: member 42 is not owned. Second row: member 42 is at level 1, below the 2 it
		/// needs. Third row: both tiers are already collected, so the completed marker shows and
		/// the button stays hidden, even though both members are above level 4.
		/// </summary>
		[Theory]
		[InlineData(0u, 2u, 0u, false, false)]
		[InlineData(0u, 2u, 1u, false, false)]
		[InlineData(2u, 5u, 5u, false, true)]
		public void ACollectionCanBeCollectedOnlyWithEveryMemberAtItsLevelAndShowsDoneAfterTheLastTier(uint collected, uint level41, uint level42, bool collectable, bool done)
		{
			using (new ArmoryWorld())
			{
				Own(collected, level41, level42);
				MemberCollectionCell cell = CollectionCell();

				cell.SetCell(new KeyValuePair<uint, List<MasterMemberCollection>>(1, Tiers()));

				Assert.Equal(collectable, cell.memberCollectionInfo.buttonCollect.gameObject.activeSelf);
				Assert.Equal(done, cell.memberCollectionInfo.objectCompleted.activeSelf);
			}
		}

		[Fact]
		public void AJobsMemberListKeepsTheRewardForTheJobTimeWhenSorted()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				Own(0, 3);
				// The member earns 100 gold per hour. The grid is updated with a time of 1.5, and
				// after sorting the card must still show 100 * 1.5 = "+150".
				Singleton<LocalUserData>.Instance.members[0].member_job_reward_gold_per_hour = 100;
				MemberListGrid grid = Prefab.Make<MemberListGrid>();
				Prefab.Cells<MemberListGridCell>(grid, c => c.memberCardPrefab = Prefab.Make<MemberCardJobSelect>());
				grid.gameObject.SetActive(true);
				grid.UpdateCell(1.5f, grid.gameObject);

				grid.OnSortTypeLevel();
				Game.Frames(1);

				Assert.Equal("+150", grid.GetComponentsInChildren<MemberCardJobSelect>(true)[0].labelRewardAmount.text);
			}
		}
	}
}
