/*
 * Describes one owned costume and answers whether it is currently worn. Its master entry is looked
 * up once and cached, and its head or body type decides which costume slot of the owning character
 * is compared.
 */
using System;


namespace MasterData
{
	public class CostumeInfo
	{
		public UInt64 account_idx;              
		public UInt32 costume_master_id;        
		public UInt32 character_master_id;	
		public UInt32 costume_category;

		// MasterCostumeInfo is a huge class.
		// It should be loaded only when it needed.
		private MasterCharacterCostumeInfo masterData;
				
		public MasterCharacterCostumeInfo Master
		{
			get {
				// The cache only fills on a non-null result, so a missing entry is looked up again
				// on every access.
				if(masterData == null)
				{
					masterData = MasterTable.Instance.GetMasterCostumeInfo(costume_master_id);
				}
				return masterData; 
			}
		}

		public bool IsEquipedGun()
		{
            WASObject_CharacterInfo characterInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(character_master_id);
			if( characterInfo == null )
			{
				return false;
			}

			if( Master.CostumeType ==  DefsCostume.COSTUME_AVATA_TYPE.Head )
			{
				return ( characterInfo.head_costume_master_id == costume_master_id );
			}
			else
			{
				return ( characterInfo.body_costume_master_id == costume_master_id );
			}
		}
	}
}
