/*
 * Serializable master-table row types for loading screens, gun tiers and add-ons, character
 * accessories, sponsor events, family buffs, league boxes and missions, and shop entries. Each row
 * holds raw fields, and its helpers turn them into display values or related rows by looking them
 * up through MasterTable.Instance, building Localization keys, or reading game-wide singletons.
 * Fields ending in a table-style suffix hold IDs into other tables, and most helpers resolve them
 * again on every call. Cached state exists only in MasterAcc, which lazily builds its sorted
 * effect list, and in MasterShopInfo, which caches its parsed shop type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MasterData
{

	#region Loading Page Table
	/// <summary>
	/// Loading-screen settings for one scene: one image group, a display-name key and four tip
	/// groups, with helpers that pick a random entry from the chosen group.
	/// </summary>
	[Serializable]public class MasterLoadingPage
	{
		public uint							ID;

		public string						Scene;
		/// <summary>
		/// Group key rather than a single row: GetMasterLoadingPageImage returns an array of image
		/// rows for it, and GetLoadingImage picks one of them.
		/// </summary>
		public uint							LoadingImage_TloadingPageImage_ID;
		public string						SceneNameLocalKey;

		/// <summary>
		/// Each of the four tip IDs names a group of tip rows; GetLoadingTipPrefab uses exactly one
		/// of them, chosen by the next zone and the battle type.
		/// </summary>
		public uint							PvP_TloadingPageTip_ID;

		public uint							Story_TloadingPageTip_ID;

		public uint							Sponsor_TloadingPageTip_ID;

		public uint							Agit_TloadingPageTip_ID;

		public Texture GetLoadingImage()
		{
			MasterLoadingPageImage[] Images = MasterTable.Instance.GetMasterLoadingPageImage(LoadingImage_TloadingPageImage_ID);
			// Random.Range with int arguments excludes the upper bound, so the index lies in
			// 0..Length-1; with 3 images it returns 0, 1 or 2.
			return Images[UnityEngine.Random.Range(0, Images.Length)].GetLoadingImage();
		}

		public MasterLoadingPageTip GetLoadingTipPrefab()
		{
			uint ID;
			
			// A battle zone is checked for story first, then sponsor, then falls back to PvP, so a
			// battle type matching both predicates gets the story tips; every non-battle zone uses
			// the Agit group.
			if(Singleton.Singleton<mfSceneManager>.Instance.nextZone == GAME_ZONE_TYPE.Battle)
			{
				if (DefsBattle.IsStoryBattle(Singleton.Singleton<GameManager>.Instance.battleType))
				{
					ID = Story_TloadingPageTip_ID;
				}
				else if (DefsBattle.IsSponsorBattle(Singleton.Singleton<GameManager>.Instance.battleType))
				{
					ID = Sponsor_TloadingPageTip_ID;
				}
				else
				{
					ID = PvP_TloadingPageTip_ID;
				}
			}
			else
			{
				ID = Agit_TloadingPageTip_ID;
			}
			
			MasterLoadingPageTip[] Tips = MasterTable.Instance.GetMasterLoadingPageTip(ID);
			// Same random pick as for images, so repeated loads of one scene can show different
			// tips.
			return Tips[UnityEngine.Random.Range(0, Tips.Length)];
		}

		public string GetLoadingSceneName()
		{
			// A missing key returns an empty string, so the scene name is blank and Localization
			// is not called.
			if (string.IsNullOrEmpty(SceneNameLocalKey))
				return string.Empty;
			return Localization.Get(SceneNameLocalKey);
		}
	}

	/// <summary>
	/// Names of an asset bundle and the texture inside it, loaded through ResourceManager on
	/// request.
	/// </summary>
	[Serializable]public class MasterLoadingPageImage
	{
		public uint							ID;

		public string						Name;
		public string						LoadingImageAssetBundle;
		public string						LoadingImageTexture;

		public Texture GetLoadingImage()
		{
			// Every call goes back to ResourceManager with the TextureAsset type; this row keeps
			// no reference to the loaded texture.
			return Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>(LoadingImageAssetBundle, LoadingImageTexture, LoadedAssetType.TextureAsset);
		}
	}

	/// <summary>
	/// Asset bundle and prefab name of a tip; loading and showing the prefab is left to whoever
	/// receives this row.
	/// </summary>
	[Serializable]public class MasterLoadingPageTip
	{
		public uint							ID;

		public string						AssetBundleName;
		public string						Prefab_Tip;
	}

	/// <summary>
	/// Text and voice asset for a character's defeat line, keyed by character ID.
	/// </summary>
	[Serializable]public class MasterDefeatDialogue
	{
		public uint 						ChraID_TCharacter_CharacterID;
		public string						Desc;
		public string						Voice_AssetBundleName;
		public string						VoiceResource;
	}
	#endregion

	#region GunManagement
	/// <summary>
	/// Three skills per gun, each paired with the level at which it unlocks.
	/// </summary>
	[Serializable]public class MasterGunTier
	{
		public uint							GunID;

		public uint							SkillID_Tier1;
		public uint							UnlockLevel_Tier1;

		public uint							SkillID_Tier2;
		public uint							UnlockLevel_Tier2;

		public uint							SkillID_Tier3;
		public uint							UnlockLevel_Tier3;
	}

	/// <summary>
	/// Cost of promoting one gun at one level: material grade and count plus gold.
	/// </summary>
	[Serializable] public class MasterGunPromote
	{
		public uint							GunID_TGun_ID;
		public uint							Level;

		public uint							PromoteMaterialGrade;
		public uint							PromoteMaterialCount;
		public uint							Gold;
	}

	[Serializable] public class MasterGunPromoteMaterial
	{
		public uint							ID;
		
		public string						Grade;
	}
	#endregion

	#region GunAddOn

	/// <summary>
	/// One gun add-on: up to three named stats with values, a level and a rarity row ID.
	/// </summary>
	[Serializable] public class MasterGunAddOn
	{
		public uint ID;

		public string LocalName;

		public uint Level;

		/// <summary>
		/// Used both to fetch the MasterGunAddOnRarity row and as the 1/2/3 selector passed to
		/// MasterGunAddOnLevel.GetLevelUpPrice.
		/// </summary>
		public uint Rarity_TGunAddonRarity_ID;

		public string Stat1;
		public float Value1;
		
		public string Stat2;
		public float Value2;
		
		public string Stat3;
		public float Value3;

		/// <summary>
		/// Fetches the level row for the current Level, then its gold column for this rarity; e.g.
		/// Level 4 with rarity 2 returns GoldRare of the level-4 row. A missing level row logs an
		/// error and returns 0, and a rarity outside 1..3 also yields 0.
		/// </summary>
		public uint LevelUpGold
		{
			get
			{
				MasterGunAddOnLevel masterGunAddOnLevel = MasterTable.Instance.GetMasterGunAddOnLevel(this.Level);
				
				if(masterGunAddOnLevel == null)
				{
					MafiaDebug.Debug.LogErrorFormat("Invalid Gun AddOn Level {0}", this.Level);
					return 0;
				}
				
				return masterGunAddOnLevel.GetLevelUpPrice(this.Rarity_TGunAddonRarity_ID);
			}
		}

		public string GetAddOnName()
		{
			return Localization.Get(this.LocalName);
		}

		public static string GetAddOnStatName(string statName)
		{
			// The raw stat string becomes part of the key, so a stat named X reads
			// "Label_Add_On_Stat_Name_X".
			return Localization.Get(string.Format("Label_Add_On_Stat_Name_{0}",statName));
		}

		public static string GetAddOnStatValueString(string statName, float statValue)
		{
			// Math.Abs drops the sign, so -5 and 5 format the same; any wording that tells them
			// apart has to come from the localized string for that stat.
			return Localization.Format(string.Format("Label_Add_On_Stat_Value_{0}", statName),Math.Abs(statValue));
		}

		/// <summary>
		/// A null or empty stat name counts as empty; an enum value outside Stat1..Stat3 is treated
		/// as empty too.
		/// </summary>
		public bool IsEmptyStat(GunAddOnStatNumber statNumber)
		{
			switch(statNumber)
			{
			case GunAddOnStatNumber.Stat1: return string.IsNullOrEmpty(Stat1);
			case GunAddOnStatNumber.Stat2: return string.IsNullOrEmpty(Stat2);
			case GunAddOnStatNumber.Stat3: return string.IsNullOrEmpty(Stat3);
			}
			return true;
		}

		public string GetStatName(GunAddOnStatNumber statNumber)
		{
			switch(statNumber)
			{
			case GunAddOnStatNumber.Stat1: return GetAddOnStatName(Stat1);
			case GunAddOnStatNumber.Stat2: return GetAddOnStatName(Stat2);
			case GunAddOnStatNumber.Stat3: return GetAddOnStatName(Stat3);
			}
			// Enum values outside Stat1..Stat3 get this fixed text instead of an exception.
			return "Invalid Stat Number";
		}

		public float GetStatValue(GunAddOnStatNumber statNumber)
		{
			switch(statNumber)
			{
			case GunAddOnStatNumber.Stat1: return Value1;
			case GunAddOnStatNumber.Stat2: return Value2;
			case GunAddOnStatNumber.Stat3: return Value3;
			}  
			return 0f;
		}

		/// <summary>
		/// Pairs each stat's own name with its own value, so the value key follows the stat's name
		/// rather than its position.
		/// </summary>
		public string GetStatValueString(GunAddOnStatNumber statNumber)
		{
			switch(statNumber)
			{
			case GunAddOnStatNumber.Stat1: return GetAddOnStatValueString(Stat1, GetStatValue(statNumber));
			case GunAddOnStatNumber.Stat2: return GetAddOnStatValueString(Stat2, GetStatValue(statNumber));
			case GunAddOnStatNumber.Stat3: return GetAddOnStatValueString(Stat3, GetStatValue(statNumber));
			}
			return "Invalid Stat Number";
		}

		/// <summary>
		/// Looked up again on every read; nothing is cached on the add-on.
		/// </summary>
		public MasterGunAddOnRarity MasterRarity
		{
			get
			{
				return MasterTable.Instance.GetMasterGunAddOnRarity(this.Rarity_TGunAddonRarity_ID);
			}
		}

		/// <summary>
		/// The unlock level belongs to the rarity row, so every add-on of one rarity shares the
		/// same stat unlock levels.
		/// </summary>
		public uint GetStatUnLockLevel(GunAddOnStatNumber statNumber)
		{
			return MasterRarity.GetStatUnlockLevel(statNumber);
		}

		/// <summary>
		/// Equals and GetHashCode use only ID, so two keys with the same ID but different Category
		/// count as equal in dictionaries and hash sets.
		/// </summary>
		public class MasterGunAddOnClassifiedKey
		{
			public uint ID;
			public GunCategory Category;
			
			public MasterGunAddOnClassifiedKey(uint id, GunCategory category)
			{
				ID = id;
				Category = category;
			}

			public override bool Equals(object obj)
			{
				MasterGunAddOnClassifiedKey key = obj as MasterGunAddOnClassifiedKey;
				return this.ID.Equals(key.ID);
			}
			
			public override int GetHashCode()
			{
				return this.ID.GetHashCode();
			}
		}

		/// <summary>
		/// Sorts by rarity ID descending (other is compared to this), then by ID ascending; rarity
		/// 3 comes before rarity 1, and within one rarity ID 7 comes before ID 10. The signature
		/// fits a Comparison for List.Sort.
		/// </summary>
		public int CompareAddOn(MasterGunAddOn other)
		{
			int compareResult = other.Rarity_TGunAddonRarity_ID.CompareTo(this.Rarity_TGunAddonRarity_ID);
			if (compareResult == 0)
				compareResult = this.ID.CompareTo(other.ID);

			return compareResult;
		}
		
	}

	/// <summary>
	/// Per-level requirements, one count and gold column each for rarities 1, 2 and 3.
	/// </summary>
	[Serializable] public class MasterGunAddOnLevel
	{
		public uint Level;

		public uint AddonsCommon;
		public uint GoldCommon;
		public uint AddonsRare;
		public uint GoldRare;
		public uint AddonsEpic;
		public uint GoldEpic;

		/// <summary>
		/// 1, 2 and 3 map to Common, Rare and Epic; any other value returns 0.
		/// </summary>
		public uint GetLevelUpPrice(uint rarity)
		{
			switch(rarity)
			{
			case 1: return 	this.GoldCommon;
			case 2: return 	this.GoldRare;
			case 3: return 	this.GoldEpic;
			}
			return 0;
		}

		/// <summary>
		/// Same 1/2/3 mapping as GetLevelUpPrice, returning the add-on count column.
		/// </summary>
		public uint GetAddonCount(uint rarity)
		{
			switch(rarity)
			{
			case 1: return this.AddonsCommon;
			case 2: return this.AddonsRare;
			case 3: return this.AddonsEpic;
			}
			return 0;
		}
	}

	/// <summary>
	/// Per-gun levels at which each of the three add-on slots opens.
	/// </summary>
	[Serializable] public class MasterGunAddOnSlot
	{
		public uint GunID_TGun_ID;

		public uint Unlock_Slot1;
		public uint Unlock_Slot2;
		public uint Unlock_Slot3;

		public uint GetUnlockLevel(GunAddOnSlotNumber slotNumber)
		{
			switch(slotNumber)
			{
			case GunAddOnSlotNumber.Slot1: return Unlock_Slot1;
			case GunAddOnSlotNumber.Slot2: return Unlock_Slot2;
			case GunAddOnSlotNumber.Slot3: return Unlock_Slot3;
			}
			return 0;
		}
	}

	/// <summary>
	/// Per-rarity add-on limits: max level and the level at which each stat unlocks.
	/// </summary>
	[Serializable] public class MasterGunAddOnRarity
	{
		public uint ID;

		public string Rarity;
		public uint MaxLevel;

		public uint StatUnLockLevel1;
		public uint StatUnLockLevel2;
		public uint StatUnLockLevel3;

		public uint GetStatUnlockLevel(GunAddOnStatNumber statNumber)
		{
			switch(statNumber)
			{
			case GunAddOnStatNumber.Stat1: return StatUnLockLevel1;
			case GunAddOnStatNumber.Stat2: return StatUnLockLevel2;
			case GunAddOnStatNumber.Stat3: return StatUnLockLevel3;
			}
			return 0;
		}

		public string GetRarityName()
		{
			// The key uses the upper-cased rarity text, so "rare" becomes "Label_RARE".
			return Localization.Get(string.Format("Label_{0}", Rarity.ToUpper()));
		}
	}
	#endregion
	#region CharacterManagement

	/// <summary>
	/// Numbering starts at 1 because GetSkillIndex subtracts one to reach a list index.
	/// </summary>
	public enum CharacterAccessorySkillNumber
	{
		Skill1 = 1,
		Skill2,
		Skill3,
		Skill4,
		Skill5,
		Skill6,
	}

	/// <summary>
	/// One character accessory with six effect slots, each gated by an unlock level.
	/// </summary>
	[Serializable] public class MasterAcc
	{
		public uint ID;

		public string LocalName;
		public string LocalDesc;

		public uint Level;

		public uint CharacterID_TCharacter_CharacterID;

		public uint Rarity_TAccRarity_ID;

		public string Icon;

		/// <summary>
		/// Slots 1 to 3 hold status-effect IDs and slots 4 to 6 hold accessory stat-effect IDs; an
		/// unlock level of 0 marks a slot as unused.
		/// </summary>
		public uint UnlockLevel_1;
		public uint StatusEffectID_1;

		public uint UnlockLevel_2;
		public uint StatusEffectID_2;

		public uint UnlockLevel_3;
		public uint StatusEffectID_3;

		public uint UnlockLevel_4;
		public uint StatEffectID_1;

		public uint UnlockLevel_5;
		public uint StatEffectID_2;

		public uint UnlockLevel_6;
		public uint StatEffectID_3;

		/// <summary>
		/// Built once on the first GetSkillIndex call and never rebuilt, so later changes to the
		/// UnlockLevel fields do not reach it.
		/// </summary>
		private List<AccessoryStatIndex> effectIDList;
		
		/// <summary>
		/// Pairs a slot number (1 to 6) with that slot's unlock level.
		/// </summary>
		public class AccessoryStatIndex
		{
			public uint index;
			public uint unlockLevel;
			
			public AccessoryStatIndex(uint idx, uint level)
			{
				this.index = idx;
				this.unlockLevel = level;
			}
			
			/// <summary>
			/// Compares only unlock levels; List.Sort is not stable, so slots with equal levels can
			/// come out in either order.
			/// </summary>
			public static int compare(AccessoryStatIndex x, AccessoryStatIndex y)
			{
				return x.unlockLevel.CompareTo(y.unlockLevel);
			}
		}
		
		public string GetAccessoryName()
		{
			return Localization.Get(LocalName);
		}

		public uint LevelUpGold
		{
			get
			{
				MasterAccLevel masterAccLevel = MasterTable.Instance.GetMasterAccessoryLevel(this.Level);
				
				if(masterAccLevel == null)
				{
					MafiaDebug.Debug.LogErrorFormat("Invalid Acc Level {0}", this.Level);
					return 0;
				}
				
				return masterAccLevel.GetLevelUpPrice(this.Rarity_TAccRarity_ID);
			}
		}

		/// <summary>
		/// Skill N means the N-th lowest non-zero unlock level, not slot N. Example: UnlockLevel_2
		/// = 10, UnlockLevel_3 = 5, the rest 0, gives [(3,5),(2,10)]; Skill1 maps to slot 3, Skill2
		/// to slot 2, and Skill3 returns null.
		/// </summary>
		public AccessoryStatIndex GetSkillIndex(CharacterAccessorySkillNumber skillNumber)
		{
			if(effectIDList == null)
			{
				effectIDList = new List<AccessoryStatIndex>();
				if(UnlockLevel_1 != 0) effectIDList.Add(new AccessoryStatIndex(1, UnlockLevel_1));
				if(UnlockLevel_2 != 0) effectIDList.Add(new AccessoryStatIndex(2, UnlockLevel_2));
				if(UnlockLevel_3 != 0) effectIDList.Add(new AccessoryStatIndex(3, UnlockLevel_3));
				if(UnlockLevel_4 != 0) effectIDList.Add(new AccessoryStatIndex(4, UnlockLevel_4));
				if(UnlockLevel_5 != 0) effectIDList.Add(new AccessoryStatIndex(5, UnlockLevel_5));
				if(UnlockLevel_6 != 0) effectIDList.Add(new AccessoryStatIndex(6, UnlockLevel_6));

				effectIDList.Sort(AccessoryStatIndex.compare);
			}

			// Returns null instead of indexing past the list when the skill number exceeds the
			// number of used slots.
			if(effectIDList.Count < (uint)skillNumber)
				return null;

			return this.effectIDList[(int)skillNumber-1];
		}

		/// <summary>
		/// Maps an unlock level back to a slot by the first match from slot 1 to 6, so two slots
		/// sharing a level both resolve to the earlier slot's effect.
		/// </summary>
		string _GetStatName(uint unlockLevel)
		{
			if (UnlockLevel_1 == unlockLevel) return _GetStatusEffectName(StatusEffectID_1);
			if (UnlockLevel_2 == unlockLevel) return _GetStatusEffectName(StatusEffectID_2);
			if (UnlockLevel_3 == unlockLevel) return _GetStatusEffectName(StatusEffectID_3);
			if (UnlockLevel_4 == unlockLevel) return _GetAccEffectName(StatEffectID_1);
			if (UnlockLevel_5 == unlockLevel) return _GetAccEffectName(StatEffectID_2);
			if (UnlockLevel_6 == unlockLevel) return _GetAccEffectName(StatEffectID_3);

			return "Invalid unlock level";
		}

		/// <summary>
		/// A missing status-effect row returns a diagnostic string with the ID instead of throwing.
		/// </summary>
		string _GetStatusEffectName(uint seID)
		{
			MasterSkillStatusEffect masterEffect = MasterTable.Instance.GetMasterSkillStatusEffet(seID);
			if (masterEffect == null)
				return string.Format("Invalid Status Effect ID : {0}",seID);

			return masterEffect.GetStatusEffectName();
		}
		
		string _GetAccEffectName(uint aeID)
		{
			MasterAccEffect masterEffect = MasterTable.Instance.GetMasterAccessoryEffect(aeID);
			if (masterEffect == null)
				return string.Format("Invalid Acc Effect ID : {0}",aeID);
			
			return masterEffect.GetAccEffectName();
		}

		/// <summary>
		/// Goes through GetSkillIndex and then back through the unlock level, and returns empty for
		/// skill numbers beyond the used slots.
		/// </summary>
		public string GetEffectName(CharacterAccessorySkillNumber skillNumber)
		{
			AccessoryStatIndex index = GetSkillIndex(skillNumber);

			if (index != null)
				return _GetStatName(index.unlockLevel);

			return string.Empty;
		}

		/// <summary>
		/// Uses the same match order as _GetStatName, so the name and description always come from
		/// the same slot.
		/// </summary>
		string _GetStatDesc(uint unlockLevel)
		{
			if (UnlockLevel_1 == unlockLevel) return _GetStatusEffectDesc(StatusEffectID_1);
			if (UnlockLevel_2 == unlockLevel) return _GetStatusEffectDesc(StatusEffectID_2);
			if (UnlockLevel_3 == unlockLevel) return _GetStatusEffectDesc(StatusEffectID_3);
			if (UnlockLevel_4 == unlockLevel) return _GetAccEffectDesc(StatEffectID_1);
			if (UnlockLevel_5 == unlockLevel) return _GetAccEffectDesc(StatEffectID_2);
			if (UnlockLevel_6 == unlockLevel) return _GetAccEffectDesc(StatEffectID_3);
			
			return "Invalid unlock level";
		}

		string _GetStatusEffectDesc(uint seID)
		{
			MasterSkillStatusEffect masterEffect = MasterTable.Instance.GetMasterSkillStatusEffet(seID);
			if (masterEffect == null)
				return string.Format("Invalid Status Effect ID : {0}",seID);

			// Reads Description straight from the row, while the name goes through
			// GetStatusEffectName.
			return masterEffect.Description;
		}
		
		string _GetAccEffectDesc(uint aeID)
		{
			MasterAccEffect masterEffect = MasterTable.Instance.GetMasterAccessoryEffect(aeID);
			if (masterEffect == null)
				return string.Format("Invalid Acc Effect ID : {0}",aeID);

			return masterEffect.GetAccEffectDesc();
		}

		public string GetEffectDesc(CharacterAccessorySkillNumber skillNumber)
		{
			AccessoryStatIndex index = GetSkillIndex(skillNumber);
			if (index != null)
				return Localization.Format("Label_ToolTip_Title_Desc_Skill", _GetStatName(index.unlockLevel), _GetStatDesc(index.unlockLevel));
			
			return string.Empty;
		}

		/// <summary>
		/// True when no skill exists at that position or its unlock level is above the accessory's
		/// Level; at Level 4, unlock level 5 is empty and unlock level 4 is not.
		/// </summary>
		public bool IsEmptyStat(CharacterAccessorySkillNumber skillNumber)
		{
			AccessoryStatIndex index = GetSkillIndex(skillNumber);
			if(index == null) return true;
			if(index.unlockLevel > Level) return true;
			return false;
		}

		public string GetPrivateCharacterName()
		{
			// Takes the character's Local_Name and wraps it in the Label_Private format.
			MasterCharacterInfo character = MasterTable.Instance.GetMasterCharacterInfo(CharacterID_TCharacter_CharacterID, 1);
			return Localization.Format("Label_Private", character.Local_Name);
		}

		public MasterAccRarity MasterRarity
		{
			get
			{
				return MasterTable.Instance.GetMasterAccessoryRarity(this.Rarity_TAccRarity_ID);
			}
		}

		/// <summary>
		/// Equality and hashing use ID only; CharacterCategory takes no part.
		/// </summary>
		public class MasterAccClassifiedKey
		{
			public uint ID;
			public uint CharacterCategory;
			
			public MasterAccClassifiedKey(uint id, uint character)
			{
				ID = id;
				CharacterCategory = character;
			}

			public override bool Equals(object obj)
			{
				MasterAccClassifiedKey key = obj as MasterAccClassifiedKey;
				return this.ID.Equals(key.ID);
			}
			
			public override int GetHashCode()
			{
				return this.ID.GetHashCode();
			}
		}

		/// <summary>
		/// Same ordering as CompareAddOn: higher rarity ID first, then lower ID.
		/// </summary>
		public int CompareAccessory(MasterAcc other)
		{
			int compareResult = other.Rarity_TAccRarity_ID.CompareTo(this.Rarity_TAccRarity_ID);
			if (compareResult == 0)
				compareResult = this.ID.CompareTo(other.ID);
			
			return compareResult;
		}
		
	}

	[Serializable] public class MasterAccEffect
	{
		public uint ID;

		public string Name;
		public string Desc;

		public uint StatEnum;
		public float Value;

		public string Target;

		public string GetAccEffectName()
		{
			return Localization.Get(Name);
		}

		public string GetAccEffectDesc()
		{
			// The key joins Desc and StatEnum, e.g. Desc "X" with StatEnum 3 gives "X_3", and is
			// filled with the localized target name and Value.
			return Localization.Format(string.Format("{0}_{1}", Desc, StatEnum), _GetTargetName(), Value);
		}

		string _GetTargetName()
		{
			// The target text becomes part of the key "Label_Acc_Effect_Target_{Target}".
			return Localization.Get(string.Format("Label_Acc_Effect_Target_{0}", this.Target));
		}
	}

	/// <summary>
	/// Per-level accessory requirements, one count and gold column each for rarities 1, 2 and 3.
	/// </summary>
	[Serializable] public class MasterAccLevel
	{
		public uint Level;

		public uint AccCommon;
		public uint GoldCommon;
		public uint AccRare;
		public uint GoldRare;
		public uint AccEpic;
		public uint GoldEpic;

		/// <summary>
		/// 1, 2 and 3 map to Common, Rare and Epic; any other value returns 0.
		/// </summary>
		public uint GetLevelUpPrice(uint rare)
		{
			switch(rare)
			{
			case 1: return GoldCommon;
			case 2: return GoldRare;
			case 3: return GoldEpic;
			}
			return 0;
		}

		public uint GetAccCount(uint rare)
		{
			switch(rare)
			{
			case 1: return AccCommon;
			case 2: return AccRare;
			case 3: return AccEpic;
			}
			return 0;
		}
	}

	/// <summary>
	/// Only three skill unlock columns exist, so GetSkillUnlockLevel returns 0 for Skill4 to
	/// Skill6.
	/// </summary>
	[Serializable] public class MasterAccRarity
	{
		public uint ID;

		public string Rarity;
		public uint MaxLevel;

		public uint SkillUnLockLevel1;
		public uint SkillUnLockLevel2;
		public uint SkillUnLockLevel3;

		public uint GetSkillUnlockLevel(CharacterAccessorySkillNumber skillNumber)
		{
			switch(skillNumber)
			{
			case CharacterAccessorySkillNumber.Skill1: return SkillUnLockLevel1;
			case CharacterAccessorySkillNumber.Skill2: return SkillUnLockLevel2;
			case CharacterAccessorySkillNumber.Skill3: return SkillUnLockLevel3;
			}
			return 0;
		}

		public string GetRarityName()
		{
			return Localization.Get(string.Format("Label_{0}", Rarity.ToUpper()));
		}
	}

	/// <summary>
	/// Per-character levels at which each of the three accessory slots opens.
	/// </summary>
	[Serializable]public class MasterAccSlot
	{
		public uint CharacterID_TCharacter_CharacterID;

		public uint Unlock_Slot1;
		public uint Unlock_Slot2;
		public uint Unlock_Slot3;

		public uint GetUnlockLevel(CharacterAccessorySlotNumber slotNumber)
		{
			switch(slotNumber)
			{
			case CharacterAccessorySlotNumber.Slot1: return Unlock_Slot1;
			case CharacterAccessorySlotNumber.Slot2: return Unlock_Slot2;
			case CharacterAccessorySlotNumber.Slot3: return Unlock_Slot3;
			}
			return 0;
		}
	}
	#endregion

	#region Sponsor

	/// <summary>
	/// One sponsor challenge tied to a day of the week, with score, difficulty and reward settings.
	/// </summary>
	[Serializable] public class MasterSponsorEvent
	{
		public string DayOfWeek;
		public uint ChallengeID;
		public uint GunCompanyID;
		public uint UnlockUserLevel;
		public uint AttScore;
		public uint DefScore;
		public uint BattleCount;
		public string Difficulty;
		public uint RewardID;
		public string BoxIcon;
		
		
		public DefsSponsor.SponsorDayOfWeek Day
		{
			get
			{
				// Parsed on every read; this Enum.Parse overload is case-sensitive and throws
				// ArgumentException when the text names no enum member.
				return (DefsSponsor.SponsorDayOfWeek)Enum.Parse(typeof(DefsSponsor.SponsorDayOfWeek), this.DayOfWeek);
			}
		}

	}
	
	[Serializable] public class MasterSponsorReward
	{
		public uint ID;
		public uint RewardGunCount;
		public uint GunCommonMax;
		public uint GunRareMax;
		public uint GunEpicMax;
		public uint RewardGunAddonCount;
		public uint RewardGold;

		/// <summary>
		/// Lazy iterator: rewards are created only as MoveNext runs, in a fixed order of add-on
		/// cards, gun cards, then gold. Zero amounts are skipped, so a row with all three at 0
		/// yields nothing.
		/// </summary>
		public IEnumerator GetRewardEnumerator()
		{
			if(RewardGunAddonCount > 0)
			{
				yield return new BaseReward(DefsReward.RewardType.CARD, 5, RewardGunAddonCount);
			}
			if(RewardGunCount > 0)
			{
				yield return new BaseReward(DefsReward.RewardType.CARD, 6, RewardGunCount);
			}
			if(RewardGold > 0)
			{
				yield return new BaseReward(DefsReward.RewardType.GOLD, 0, RewardGold);
			}
		}	
	}
	#endregion
	
	#region FamilyBuff
	/// <summary>
	/// Family buff for one level, with its description localized from LocalDesc on each read.
	/// </summary>
	[Serializable] public class MasterFamilyBuff
	{
		public uint							Level;
		public string						Func;
		public float						Value;
		public uint							Percentage;
		public string 						LocalDesc;
		public string 						Icon;
		
		public string Desc
		{
			get
			{
				return Localization.Get(LocalDesc);
			}
		}
	}
	#endregion
	
	#region League
	/// <summary>
	/// PvP reward box for a league and grade, with its rewards, gacha settings and prices.
	/// </summary>
	[Serializable] public class MasterLeaguePvPBox
	{
		public uint ID;

		public uint LeagueID;
		public uint Grade;

		public Int32 Cooltime;

		public uint RewardGem;
		public uint RewardExp;
		public uint RewardGold;
		public uint RewardGunCount;
		public uint GachaPoolID;
		public uint GachaRarityControlID;

		public uint CommonMax;
		public uint RareMax;
		public uint EpicMax;

		public uint GuaranteeRareGunCount;
		public uint GuaranteeEpicGunCount;
		public uint RewardGunAddonCount;

		public uint PriceType;
		public uint Price;
		public uint UpgradePrice;

		public string GetBoxName()
		{
			// Resolved through RewardUIManager by the PVP_BOX type and this row's ID.
			return RewardUIManager.GetRewardName(DefsReward.RewardType.PVP_BOX, this.ID);
		}

		/// <summary>
		/// RewardGrade of the matching reward-table row; a missing row logs an error and returns 0.
		/// </summary>
		public uint PvPBoxIndex
		{
			get
			{	
				MasterRewardTable master = RewardUIManager.GetMasterRewardInfo(DefsReward.RewardType.PVP_BOX, this.ID);
				
				if(master == null)
				{
					MafiaDebug.Debug.LogErrorFormat("MasterLeaguePvPBox - Invalid Reward PvPBox ID : {0}", this.ID);
					return 0;
				}
				
				return master.RewardGrade;
			}
		}

		/// <summary>
		/// Built on PvPBoxIndex, so a missing reward row passes 0 on to the UI grade lookup.
		/// </summary>
		public uint UIGrade
		{
			get
			{	
				return RewardUIManager.GetGachaBoxUIGrade(DefsReward.RewardUIType.PvpBox, this.PvPBoxIndex);
			}
		}
	}
	
	[Serializable] public class MasterLeaguePvPMission
	{
		public uint ID;
		
		public uint LeagueID;
		
		public uint ConditionID;
		public uint Value;
		
		public uint RewardType1;
		public uint RewardType2;
		public uint RewardAmount;

	}

	/// <summary>
	/// Text and condition settings for one league mission; Condition1 picks the kind of condition
	/// and Condition2 holds its parameter as text.
	/// </summary>
	[Serializable] public class MasterLeaguePvPMissionCondition
	{
		public uint ID;
		
		public string Note;
		
		public string LocalName;
		public string LocalDesc;
		
		public uint Mission;
		
		public uint Condition1;
		public string Condition2;

		/// <summary>
		/// Company and category conditions localize a key from both parts. Gun and skill conditions
		/// parse Condition2, and 0 falls back to the generic key while non-zero shows the gun's or
		/// skill's name. Example: GunID with Condition2 "abc" gives the key ending
		/// "_{Condition1}_0". Unknown kinds return fixed text.
		/// </summary>
		public string LocalConditionName
		{
			get
			{
				switch((DefsBattleMission.BattleMissionCondition1)Condition1)
				{
					case DefsBattleMission.BattleMissionCondition1.GunCompany:
					case DefsBattleMission.BattleMissionCondition1.GunCategory:
					{
						// Writes back into the row, so later reads and other code see "0" instead
						// of null.
						if(Condition2 == null)
							Condition2 = "0";
						return Localization.Get(string.Format("Lable_BMission_Condition_{0}_{1}",Condition1,Condition2));
					}
					case DefsBattleMission.BattleMissionCondition1.GunID:
					{
						uint gunID;
						try
						{
							// uint.Parse throws on null, non-digits, a minus sign or overflow, and
							// the catch turns all of these into 0.
							gunID = uint.Parse(Condition2);
						}
						catch(Exception)
						{
							gunID = 0;
						}
						if(gunID == 0)
						{
							return Localization.Get(string.Format("Lable_BMission_Condition_{0}_{1}",Condition1,gunID));							
						}
						else
						{
							return Localization.Format("Lable_BMission_Condition_Etc_Gun", MasterTable.Instance.GetMasterGunInfo(gunID).GetLocalName());
						}
					}
					case DefsBattleMission.BattleMissionCondition1.SkillID:
					{
						uint skillID;
						try
						{
							skillID = uint.Parse(Condition2);
						}
						catch(Exception)
						{
							skillID = 0;
						}
						
						if(skillID == 0)
						{
							return Localization.Get(string.Format("Lable_BMission_Condition_{0}_{1}",Condition1,skillID));
						}
						else
						{
							return Localization.Format("Lable_BMission_Condition_Etc_Skill", Localization.Get(MasterTable.Instance.GetMasterSkill(skillID).LocalName));
						}
					}
					default:
						return "Invalid Condition";
				}
				
			}
		}
		
		/// <summary>
		/// LocalName is used as a format key and filled with the condition text.
		/// </summary>
		public string LocalMissionName
		{
			get
			{
				return Localization.Format(LocalName, LocalConditionName);
			}
		}
	}

	/// <summary>
	/// Reward for finishing a season in the rank range RankFrom..RankTo of a league.
	/// </summary>
	[Serializable] public class MasterLeagueSeasonReward
	{
		public uint LeagueID;
		public uint RankFrom;
		public uint RankTo;
		public uint RewardType1;
		public uint RewardType2;
		public uint RewardAmount;
		public string RankTitle;

		/// <summary>
		/// Grade of the referenced league, or None when that league row is missing.
		/// </summary>
		public DefsLeague.LeagueGrade LeagueGrade
		{
			get
			{
				MasterLeagueInfo league = MasterTable.Instance.GetMasterLeagueInfo(LeagueID);
				if (league == null) return DefsLeague.LeagueGrade.None;

				return league.Grade;
			}
		}
	}
	#endregion
	
	#region CashShop
	
	[Serializable] public class MasterShopInfo
	{
		public uint ID;
		public string ShopObjectName;
		public uint Order;
		public string Name;
		public string TabName;
		public string Description;
		public string Seller_RTexture;
		
		public uint UnlockLeague;
		public uint UnlockLevel;

		public string LockDesc;
		public string NoProductDesc;

		public string PolicyAgreementDesc;
		public string PolicyAgreementUrl;

		/// <summary>
		/// Holds the parsed ShopObjectName after the first ShopType read.
		/// </summary>
		private DefsShop.CASH_SHOP_TYPE _shopType;
		
		public DefsShop.CASH_SHOP_TYPE ShopType
		{
			get
			{
				if(_shopType == default(DefsShop.CASH_SHOP_TYPE))
				{
					// Parsed only while the cached value still equals the enum default; this
					// Enum.Parse throws if ShopObjectName names no member.
					_shopType = (DefsShop.CASH_SHOP_TYPE)Enum.Parse(typeof(DefsShop.CASH_SHOP_TYPE), ShopObjectName);	
				}
				return _shopType;
			}
		}

		public bool Unlocked
		{
			get
			{
				// Both conditions must hold: with UnlockLeague 3 and UnlockLevel 10, a user whose
				// highest league ID is 4 but whose level is 9 stays locked.
				return ( (Singleton.Singleton<LocalUserData>.Instance.user_highest_league_master_id >= this.UnlockLeague) && (Singleton.Singleton<LocalUserData>.Instance.user_level >= this.UnlockLevel) );
			}
		}
	}
	
	/// <summary>
	/// Common base for shop rows; the virtual members give defaults that subclasses override.
	/// </summary>
	[Serializable] public class MasterShop_Base
	{
		public uint 	ID;
		public string 	Name;
		public string 	Description;
		public uint 	Order;
		public string 	Icon;
		public uint 	BonusValue;

		public virtual string LocalDesc
		{
			get
			{
				return Localization.Get(this.Description);
			}
		}
		
		public virtual string LocalBonusDesc
		{
			get
			{
				return string.Empty;
			}
		}
		
		public virtual DefsReward.RewardType ProductType
		{
			get
			{
				return DefsReward.RewardType.NONE;
			}
		}
		
		public virtual DefsShop.SHOP_LIMIT_ID ShopLimitID
		{
			get
			{
				return DefsShop.SHOP_LIMIT_ID.NONE;
			}
		}
		
		/// <summary>
		/// Callbacks for subclasses to run after a purchase; MasterShopProduct_Base.OnBuy sets
		/// PostBuy.
		/// </summary>
		protected System.Action PostBuy;
		protected System.Action PostMultiBuy;
	}

	/// <summary>
	/// Shop entry backed by a store product row; subclasses define how the item packet is handled.
	/// </summary>
	[Serializable] public abstract class MasterShopStoreProduct_Base : MasterShop_Base
	{
		public uint						ProductID_TShopProduct_ID;
		
		public MasterShopProductBase MasterProduct
		{
			get
			{
				return MasterTable.Instance.GetMasterShopProduct(this.ProductID_TShopProduct_ID);
			}
		}		

		/// <summary>
		/// Each subclass applies the item packet received for its product.
		/// </summary>
		public abstract void _GetItem(WASPacketBase wasINAPP_GET_ITEM);
	}

	/// <summary>
	/// Shop entry bought with in-game currency, with the currency kind given by PriceType.
	/// </summary>
	[Serializable] public class MasterShopProduct_Base : MasterShop_Base
	{
		public uint PriceType;
		public uint Price;
		
		public virtual void OnBuy(Action callBack)
		{
			PostBuy = callBack;
			
			// PostBuy is stored before the popup opens, so it is set by the time the confirm
			// action _SendBuy runs. The second callback hides the loading indicator.
			PopupManager.Open<InfoPopup>(InfoPopupData.MakePurchaseInfo((DefsShop.CURRENCY_TYPE)PriceType, Price, Localization.Get(Name), new System.Action(this._SendBuy)), x =>
			{
				Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			});
		}

		/// <summary>
		/// Does nothing here; subclasses override it to send the actual purchase request.
		/// </summary>
		protected virtual void _SendBuy()
		{
		}
	}
	#endregion
}
