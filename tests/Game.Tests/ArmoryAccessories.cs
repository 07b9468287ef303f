/*
 * Checks that levelling up and unequipping an accessory send the expected request and that the
 * server's reply updates the accessory data in LocalUserData. Each test seeds owned accessories
 * with OwnAccessory, registers a canned reply for one API on world.Server, and calls the accessory
 * method with a callback that sets done. Game.RunUntil then pumps the game until that flag is set,
 * and the test reads the sent request back as JSON. The last test checks that two calls which
 * should be refused send nothing, by counting the requests the server saw.
 */
using MasterData;
using Singleton;
using Xunit;

namespace Game.Tests
{
	public class ArmoryAccessories
	{
		/// <summary>
		/// Appends to whatever user.acc already holds, starting from an empty array when it is
		/// null, so repeated calls in one test build up a list of several accessories. Max level is
		/// fixed at 5 and status defaults to 0.
		/// </summary>
		static WAS_CharacterAcc OwnAccessory(uint id, uint level, uint status = 0)
		{
			WAS_CharacterAcc acc = new WAS_CharacterAcc { acc_master_id = id, acc_level = level, acc_max_level = 5, acc_count = 9, acc_max_count = 9, acc_status = status };
			LocalUserData user = Singleton<LocalUserData>.Instance;
			user.acc = (user.acc ?? new WAS_CharacterAcc[0]).Concat(acc);
			return acc;
		}

		[Fact]
		public void LevellingUpAnAccessorySendsItAndTheReplyRaisesItsLevel()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_CharacterAcc acc = OwnAccessory(501, 2);
				world.Server.Reply(WASPacket.WASAPI.LEVEL_UP_ACC, "{\"acc\":[{\"acc_master_id\":501,\"acc_level\":3,\"acc_max_level\":5,\"acc_count\":0,\"acc_max_count\":12}]}");
				bool done = false;

				acc.LevelUpAccessory(() => done = true);
				Game.RunUntil(() => done);

				// The accessory started at level 2, so the level of 3 read back here can only have
				// come from the reply.
				Assert.Equal(501, (int)world.Server.RequestsOf(WASPacket.WASAPI.LEVEL_UP_ACC)[0]["acc_master_id"]);
				Assert.Equal(3u, Singleton<LocalUserData>.Instance.GetCharacterAccessory(501).acc_level);
			}
		}

		[Fact]
		public void UnequippingSendsTheWearerAndSlotAndTheReplyFreesTheAccessory()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_CharacterAcc acc = OwnAccessory(501, 2, 1);
				Singleton<LocalUserData>.Instance.character = new[] { new WASObject_CharacterInfo { character_master_id = 7, acc_master_id2 = 501 } };
				world.Server.Reply(WASPacket.WASAPI.UNEQUIP_ACC, "{\"character\":[{\"character_master_id\":7,\"acc_master_id2\":0}],\"acc\":[{\"acc_master_id\":501,\"acc_level\":2,\"acc_status\":0}]}");
				bool done = false;

				acc.UnEquipAccessory(() => done = true);
				Game.RunUntil(() => done);

				LitJson.JsonData request = world.Server.RequestsOf(WASPacket.WASAPI.UNEQUIP_ACC)[0];
				Assert.Equal(7, (int)request["character_master_id"]);
				// The expected slot 2 follows from character 7 wearing 501 in acc_master_id2 (see
				// 330).
				Assert.Equal(2, (int)request["acc_slot_number"]);
				Assert.Null(Singleton<LocalUserData>.Instance.GetAccessoryEquippedCharacter(501));
			}
		}

		[Fact]
		public void AMaxLevelAccessoryIsNotLevelledAndAnUnwornOneIsNotUnequipped()
		{
			using (ArmoryWorld world = new ArmoryWorld())
			{
				WAS_CharacterAcc maxed = OwnAccessory(501, 5, 1);
				WAS_CharacterAcc unworn = OwnAccessory(502, 2);
				WAS_CharacterAcc other = OwnAccessory(503, 2);
				Singleton<LocalUserData>.Instance.character = new[] { new WASObject_CharacterInfo { character_master_id = 7, acc_master_id1 = 501 } };
				bool done = false;

				// This accessory is at level 5, which equals its acc_max_level of 5; accessory 502
				// is worn by no character, because only 501 is equipped. Only the third call has a
				// callback, and the loop waits on it. Assert.Single then shows that the first two
				// calls sent nothing and that 503's level-up went out.
				maxed.LevelUpAccessory();
				unworn.UnEquipAccessory();
				other.LevelUpAccessory(() => done = true);
				Game.RunUntil(() => done);

				Assert.Single(world.Server.Requests);
				Assert.Equal(503, (int)world.Server.Requests[0]["acc_master_id"]);
			}
		}
	}
}
