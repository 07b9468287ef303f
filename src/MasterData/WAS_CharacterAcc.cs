/*
 * Represents one owned accessory card stack and drives its upgrade and unequip actions. The state
 * checks compare the level with its cap and the card count with the count needed. Each action
 * sends a request packet and, on success, signals an attack change and then runs the optional
 * callback. CompareAccessory supplies a sort order for lists.
 */
using System;

using MafiaDebug;

namespace MasterData
{
	public class WAS_CharacterAcc
	{
		public UInt64 account_idx;
		public UInt32 acc_master_id;
		public UInt32 acc_level;
		public UInt32 acc_max_level;
		public UInt32 acc_count;
		public UInt32 acc_max_count;
		public UInt32 acc_character_master_id;
		public UInt32 acc_rarity_master_id;
		public UInt32 acc_status;

		public MasterAcc MasterData
		{ 
			get {
				return MasterTable.Instance.GetMasterAccessory(acc_master_id, acc_level);
			}
		}
		
		public bool IsMaxLevel
		{
			get
			{
				return (acc_level == acc_max_level);
			}
		}
		
		public bool IsEquipped
		{
			get
			{
				return 1 == acc_status;
			}
		}
		
		public bool IsUpgradeable
		{
			get
			{
                // Needs the full card count and a level below the cap; e.g. acc_count 10 with
                // acc_max_count 10 at level 3 of 5 gives true.
                return (acc_count >= acc_max_count && !IsMaxLevel);
            }
		}
		
		public bool EnoughCardsAndMoney()
		{
			return IsUpgradeable && Singleton.Singleton<LocalUserData>.Instance.IsEnoughGold( MasterData.LevelUpGold );
		}
		
		public void UnEquipAccessory( Action fc = null )
		{
			if(IsEquipped == false)
				return;
			
			// The slot is found on the character that equips this accessory; without such a
			// character nothing is sent and the callback never runs.
			WASObject_CharacterInfo characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetAccessoryEquippedCharacter(acc_master_id);
			if (characterInfo == null)
				return;
			
			WAS_UNEQUIP_ACC packet = new WAS_UNEQUIP_ACC();
			packet.reqData.character_master_id = characterInfo.character_master_id;
			packet.reqData.acc_slot_number = characterInfo.GetEquippedSlot(acc_master_id);
            packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {
                RadioStation.MyATKChanged();

				if( fc != null )
				{
					fc();
				}
            };
			
			packet.Send(true);
		}
		
		public void LevelUpAccessory( Action fc = null )
		{
            if (IsMaxLevel)
                return;
			
			WAS_LEVEL_UP_ACC packet = new WAS_LEVEL_UP_ACC();
			packet.reqData.acc_master_id = acc_master_id;

            packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {             
				RadioStation.MyATKChanged();

				if( fc != null )
				{
					fc();
				}
			};
			
			packet.Send(true);
		}
		
		/// <summary>
		/// Orders by rarity id descending, then by the upgradeable flag via
		/// DefsCompare.CompareBool, then by level descending, then by master id ascending; only
		/// identical ids give 0.
		/// </summary>
		public int CompareAccessory( WAS_CharacterAcc other )
		{
			int comparer = other.MasterData.Rarity_TAccRarity_ID.CompareTo(this.MasterData.Rarity_TAccRarity_ID);
			
			if(0 == comparer)
			{
                comparer = DefsCompare.CompareBool(IsUpgradeable, other.IsUpgradeable);
				
				if(0 == comparer)
				{
					comparer = other.acc_level.CompareTo(this.acc_level);
					
					if(0 == comparer)
					{
						comparer = this.acc_master_id.CompareTo(other.acc_master_id);
					}
				}
			}
			
			return comparer;
		}
		
	}
}
