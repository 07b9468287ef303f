/*
 * Models an owned character and its stats. WAS_CharacterStat maps a stat type to one of seven
 * fields. WASObject_CharacterInfo holds a base block and three bonus blocks (member, talent,
 * family) and sums them per stat. The character's master entry is looked up lazily by master id
 * and level and cached, and the level-up checks, combat score and asset list all read through it.
 * Accessory slots 1 to 3 are stored as three ids, and 0 is returned for slots outside that range.
 * DriverInfo only wraps the copy constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MasterData
{
	public class WAS_CharacterStat
	{
		/// <summary>
		/// 체력
		/// </summary>
		public float hp;

		/// <summary>
		/// 전투중 체력회복
		/// </summary>
		public float hp_regen;

		/// <summary>
		/// 흭득가능한 체력회복 최대치(hp_게이지 기준 %값) 
		/// </summary>
		public float hp_regen_max_ratio;

		/// <summary>
		/// 체력회복을 시작할 대미지를 받은 후 경과 시간.
		/// </summary>
		public float hp_regen_start_time;

		/// <summary>
		/// 방탄(대미지감소) 
		///
		/// 피해받는 데미지 = 공격 데미지 * 100 / ( 100 + armor_stat )
		/// 비율스탯
		/// </summary>
		public float armor;

		/// <summary>
		/// 치명상일 때 감소 데미지 
		/// 비율스탯
		/// </summary>
		public float reduce_cri_multiplier;

		/// <summary>
		/// 헤드샷일 때 감소 데미지
		/// 비율스탯
		/// </summary>
		public float reduce_head_multiplier;

		/// <summary>
		/// A stat type without a case returns -1.0, so GetAddedStat over three bonus blocks would
		/// add -3.0 for it.
		/// </summary>
		public float GetCharacterStat(CharacterStatType statType)
		{
			switch(statType)
			{
			case CharacterStatType.HP :
				return hp;
			case CharacterStatType.HP_REGEN :
				return hp_regen;
			case CharacterStatType.HP_REGEN_MAX_RATIO :
				return hp_regen_max_ratio;
			case CharacterStatType.HP_REGEN_START_TIME :
				return hp_regen_start_time;
			case CharacterStatType.ARMOR :
				return armor;
			case CharacterStatType.REDUCE_CRITICAL_MULTIPLIER :
				return reduce_cri_multiplier;
			case CharacterStatType.REDUCE_HEAD_MULTIPLIER :
				return reduce_head_multiplier;
			}
			return -1.0f;
		}
	};

	public class WASObject_CharacterInfo
	{
		public UInt64 account_idx;
		public UInt32 character_master_id;
		public UInt32 head_costume_master_id;
		public UInt32 body_costume_master_id;		
		public UInt32 character_level;
		public UInt32 acc_master_id1;
		public UInt32 acc_master_id2;
		public UInt32 acc_master_id3;
		public string character_type;  // DefsCharacter.CharacterType
		public WAS_CharacterStat character_stats;
		public WAS_CharacterStat member_bonus_stats;
		public WAS_CharacterStat talent_bonus_stats;
		public WAS_CharacterStat family_bonus_stats;
		public UInt32 character_skillId1;
		public UInt32 character_skillId2;
		public UInt32 character_skillId3;
		public UInt32 character_skillId4;
		public UInt32 character_skillId5;

		// MasterCharacterInfo is a huge class.
		// It should be loaded only when it needed.
		private MasterCharacterInfo masterData;

		public WASObject_CharacterInfo()
		{

		}

		/// <summary>
		/// Copies the ids and the four stat references, so the stat objects end up shared with
		/// other; masterData stays empty, so Master does its own lookup.
		/// </summary>
		public WASObject_CharacterInfo(WASObject_CharacterInfo other)
		{			
			account_idx = other.account_idx;
			character_master_id = other.character_master_id;
			head_costume_master_id = other.head_costume_master_id;
			body_costume_master_id = other.body_costume_master_id;			
			character_stats = other.character_stats;
			member_bonus_stats = other.member_bonus_stats;
			talent_bonus_stats = other.talent_bonus_stats;
			family_bonus_stats = other.family_bonus_stats;			
		}

		public MasterCharacterInfo Master
		{
			get {
				if(masterData == null)
				{
					// Keyed by master id and level as they stand on first read. A later level
					// change keeps the old entry, and a null result is retried on every access.
					masterData = MasterTable.Instance.GetMasterCharacterInfo(character_master_id, character_level);
				}
				return masterData; 
			}
		}

		public bool IsLevelUpPossible
		{
			get
			{
				// Both conditions must hold: the master's unlock level must not exceed the user's
				// level, and character_level must be strictly below the global cap, so at the cap
				// this is false.
				return (Master.UnlockUserLevel <= Singleton.Singleton<LocalUserData>.Instance.user_level && character_level < Singleton.Singleton<GlobalValue>.Instance.character_max_level);
			}
		}

        public float GetTotalStat(CharacterStatType statType)
        {
            return GetBaseStat(statType) + GetAddedStat(statType);
        }

        public float GetBaseStat(CharacterStatType statType)
        {
            return character_stats.GetCharacterStat(statType);
        }

        public float GetAddedStat(CharacterStatType statType)
        {
            // All three bonus blocks must be set, since each is read without a null check.
            return member_bonus_stats.GetCharacterStat(statType) +
                talent_bonus_stats.GetCharacterStat(statType) +
                family_bonus_stats.GetCharacterStat(statType);
        }

		public bool IsLockedSlot( CharacterAccessorySlotNumber slotNum )
		{
			MasterAccSlot accSlotinfo = MasterTable.Instance.GetMasterAccessorySlot( character_master_id );

			// With no slot data for this character, every slot reads as locked.
			if( accSlotinfo == null )
			{
				return true;
			}

			switch( slotNum )
			{
			case CharacterAccessorySlotNumber.Slot1:
				// A slot is locked while its unlock level is above the character level; e.g.
				// Unlock_Slot2 = 10 is locked at level 9 and open at level 10.
				return accSlotinfo.Unlock_Slot1 > character_level ;
			case CharacterAccessorySlotNumber.Slot2:
				return accSlotinfo.Unlock_Slot2 > character_level;
			case CharacterAccessorySlotNumber.Slot3:
				return accSlotinfo.Unlock_Slot3 > character_level;
			}

			return true;
		}

		public UInt32 GetEquippedAccessory( CharacterAccessorySlotNumber slotNum )
		{
			switch( slotNum )
			{
			case CharacterAccessorySlotNumber.Slot1:
				return acc_master_id1;
			case CharacterAccessorySlotNumber.Slot2:
				return acc_master_id2;
			case CharacterAccessorySlotNumber.Slot3:
				return acc_master_id3;
			}

			return 0;
		}

		public bool CheckAccessoryEquipped( UInt32 accID )
		{
			if( acc_master_id1 == accID )
			{
				return true;
			}

			if( acc_master_id2 == accID )
			{
				return true;
			}

			if( acc_master_id3 == accID )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks slots in order and returns 1, 2 or 3 for the first match, or 0 when none holds
		/// accID; if the same id sat in two slots, the lower number wins.
		/// </summary>
		public UInt32 GetEquippedSlot( UInt32 accID )
		{
			if( acc_master_id1 == accID )
			{
				return 1;
			}

			if( acc_master_id2 == accID )
			{
				return 2;
			}

			if( acc_master_id3 == accID )
			{
				return 3;
			}

			return 0;
		}
		
		public float GetCharacterScore()
		{				
			float CharacterPower = this.Master.GetCharacterScore();

			float MemberPower = MasterTable.Instance.GetMasterAttDefScoreBuff_MemberRatio( Singleton.Singleton<LocalUserData>.Instance.GetMemberCollectionLevelByBuffType( DefsMember.MemberCollectionBuffType.CharacterType ) );
			float TalentPower = MasterTable.Instance.GetMasterAttDefScoreBuff_DefTalentRatio( Singleton.Singleton<LocalUserData>.Instance.GetTalentPointsByType( WASObject_Talent.TalentType.CharacterType ) );
			// No family counts as family level 0.
			float FamilyPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FamilyRatio(Singleton.Singleton<LocalUserData>.Instance.family == null ? 0 : Singleton.Singleton<LocalUserData>.Instance.family.family_level);

			// Character power is scaled by one plus the member, talent and family ratios; e.g. 200
			// with ratios 0.1, 0.2 and 0.05 gives 200 * 1.35 = 270.
			float PowerValue =  CharacterPower * ( 1.0f + MemberPower + TalentPower + FamilyPower );

			return PowerValue;
		}

		public bool CheckLevelUp()
		{
			// Gold is checked only after the level and unlock conditions pass, and the price comes
			// from the master entry's level-up gold.
			return IsLevelUpPossible && Singleton.Singleton<LocalUserData>.Instance.IsEnoughGold( Master.LevelUpGold );
		}

        // Get asset keys because of memory
        public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            // Collects the character prefab first, then each skill's assets in the order 1 to 5.
            // Skill ids come from the master entry, not from the character_skillId fields, and
            // skills without a master entry are skipped.
            List<PrepareAsset> assetList = new List<PrepareAsset>();
            assetList.Add(new PrepareAsset(new LoadedAssetKey(Master.AssetBundle, Master.Prefab), assetType));

            MasterSkill masterSkill;

            masterSkill = MasterTable.Instance.GetMasterSkill(Master.SkillID1);
            if (masterSkill != null)
            {
                assetList.AddRange(masterSkill.GetLoadAssetKeyList(assetType));
            }

            masterSkill = MasterTable.Instance.GetMasterSkill(Master.SkillID2);
            if (masterSkill != null)
            {
                assetList.AddRange(masterSkill.GetLoadAssetKeyList(assetType));
            }

            masterSkill = MasterTable.Instance.GetMasterSkill(Master.SkillID3);
            if (masterSkill != null)
            {
                assetList.AddRange(masterSkill.GetLoadAssetKeyList(assetType));
            }

            masterSkill = MasterTable.Instance.GetMasterSkill(Master.SkillID4);
            if (masterSkill != null)
            {
                assetList.AddRange(masterSkill.GetLoadAssetKeyList(assetType));
            }

            masterSkill = MasterTable.Instance.GetMasterSkill(Master.SkillID5);
            if (masterSkill != null)
            {
                assetList.AddRange(masterSkill.GetLoadAssetKeyList(assetType));
            }

            return assetList;
        }
    }

	public class DriverInfo : WASObject_CharacterInfo
	{
        /// <summary>
        /// Builds a driver from an existing character through the base copy constructor, so it
        /// shares that character's stat objects.
        /// </summary>
        public DriverInfo(WASObject_CharacterInfo characterInfo) : base(characterInfo)
        {
		}
	}
}
