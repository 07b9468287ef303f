/*
 * Models an owned gun, its stats and its combat score, plus a challenge variant that carries extra
 * level fields. WAS_GunInfo caches its master entry by id and level. It sums a base stat block
 * with four optional bonus blocks (company, talent, add-on, family), treating missing ones as 0.
 * It reports equip slots, add-on slots and upgrade readiness from master tables and local user
 * data. The instance GetGunScore can project a score at a higher target level, including the
 * friendship level those extra levels would reach; the static overload takes every input as a
 * parameter. Asset lists come from the master gun entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MasterData
{
    public class WAS_GunInfo
    {
        public UInt64 account_idx;
        public UInt32 gun_master_id;    
        public UInt32 gun_level;
        public UInt32 gun_count;
        public UInt32 gun_max_count;
        public UInt32 gun_tier;
        public string gun_name;
        public string gun_category;
        public UInt32 gun_company_master_id;    
        public UInt32 gun_rarity_master_id;
        public UInt32 gun_addon_master_id1;
        public UInt32 gun_addon_master_id2; 
        public UInt32 gun_addon_master_id3; 
        public WAS_GunStat gun_stats;   
        public WAS_GunStat gun_bonus_stats;
        public WAS_GunStat talent_bonus_stats;  
        public WAS_GunStat gun_addon_stats;
        public WAS_GunStat family_bonus_stats;


        // MasterGunInfo is a huge class.
        // It should be loaded only when it needed.
        private MasterGunInfo masterData;

        public bool IsSwapPossible
        {
            get
            {
                // Needs the rarity entry to exist; the gun can swap once its level reaches
                // SwapConditionLevel, e.g. a condition of 5 is met at level 5.
                MasterGunRarity gunRarity = MasterTable.Instance.GetMasterGunRarity(gun_rarity_master_id);
                return gunRarity.SwapConditionLevel <= gun_level;
            }
        }

        public GunCategory GunCategory
        {
            get
            {              
                try
                {
                    // A null, empty or unknown name throws an ArgumentException
                    // (ArgumentNullException derives from it), and GunCategory.Count is returned
                    // instead.
                    return (GunCategory)Enum.Parse(typeof(GunCategory),gun_category);
                }
                catch(ArgumentException)
                {
                    return GunCategory.Count;
                }
            }
        }

        public GunGrade GunGrade
        {
            get
            {
                return MasterGun.GunGrade;
            }
        }

        public DefsGun.GunSkillTier GunTier
        {
            get
            {
                // gun_tier is 1-based while the enum is 0-based: tier 1 gives value 0, tier 3
                // gives 2.
                return (DefsGun.GunSkillTier)(gun_tier - 1);
            }
        }

        public bool IsMaxLevel
        {
            get
            {
                MasterGunRarity gunRarity = MasterTable.Instance.GetMasterGunRarity(gun_rarity_master_id);
                // A missing rarity entry is logged and reported as not max. Otherwise reaching
                // MaxLevel or going past it counts as max.
                if(gunRarity == null)
                {
                    MafiaDebug.Debug.Log("[MAFIALOG]", string.Format("Data is null gun_rarity_master_id : {0}", gun_rarity_master_id));
                    return false;
                }
                return gunRarity.MaxLevel <= gun_level;
            }
        }

        public GunSlot GetEquippedSlot(UserInfo userInfo)
        {
            // A gun belonging to another account is never reported as equipped for this user.
            if(account_idx != userInfo.account_idx)
            {
                return GunSlot.NONE;
            }

            // Slots are checked as 1, 2, then driver, so a gun id set in more than one slot
            // reports the first match.
            if(gun_master_id == userInfo.gun_master_id1)
            {
                return GunSlot.Slot1;
            }

            if(gun_master_id == userInfo.gun_master_id2)
            {
                return GunSlot.Slot2;
            }

            if(gun_master_id == userInfo.driver_gun_master_id)
            {
                return GunSlot.SlotDriver;
            }

            return GunSlot.NONE;
        }

        public bool IsEquipedGun(UserInfo userInfo)
        {
            if(GetEquippedSlot(userInfo) == GunSlot.NONE)
            {
                return false;
            }

            return true;
        }

	    public bool EnoughCards()
	    {
		    // Needs the full card count and a level below the rarity's cap; when the rarity entry
		    // is missing, this depends only on the count.
		    return gun_count >= gun_max_count && !IsMaxLevel;
	    }

	    public bool EnoughCardsAndMoney()
	    {
			// The gold price is per current level and depends on the gun's grade; with no level
			// entry this returns false before cards are checked.
			MasterGunLevelInfo info = MasterTable.Instance.GetMasterGunLevelInfo(gun_level);
		    if(info == null)
		    {
			    return false;
		    }

		    return EnoughCards() && Singleton.Singleton<LocalUserData>.Instance.IsEnoughGold(info.GetUpgradeGold(this.GunGrade));
	    }

        public MasterGunInfo MasterGun
        {
            get
            {
                // Cached by id and level as first read, so later level changes keep the old entry.
                // GetGunScore with a target level does its own lookup instead of using this cache.
                if(masterData == null)
                {
                    masterData = MasterTable.Instance.GetMasterGunInfo(gun_master_id, gun_level);
                }
                return masterData;
            }
        }

        public string GetGunName()
        {
            return MasterGun.GetLocalName();
        }

        public float GetTotalStat(GunStatType statType)
        {
            return GetBaseStat(statType) + GetAddedStat(statType);
        }

        public float GetBaseStat(GunStatType statType)
        {
            // Each stat block may be missing; a null block counts as 0 so the totals stay usable.
            if(gun_stats == null)
            {
                return 0.0f;
            }

            return gun_stats.GetGunStat(statType);
        }

        private float GetGunCompanyStat(GunStatType statType)
        {
            if(gun_bonus_stats == null)
            {
                return 0.0f;
            }

            return gun_bonus_stats.GetGunStat(statType);
        }

        private float GetGunTalentStat(GunStatType statType)
        {
            if(talent_bonus_stats == null)
            {
                return 0.0f;
            }

            return talent_bonus_stats.GetGunStat(statType);
        }

        private float GetGunAddonStat(GunStatType statType)
        {
            if(gun_addon_stats == null)
            {
                return 0.0f;
            }

            return gun_addon_stats.GetGunStat(statType);
        }

        private float GetGunFamilyStat(GunStatType statType)
        {
            if(family_bonus_stats == null)
            {
                return 0.0f;
            }

            return family_bonus_stats.GetGunStat(statType);
        }

        public float GetAddedStat(GunStatType statType)
        {
            // Sum of the company, talent, add-on and family bonus blocks, each read as 0 when
            // absent.
            return GetGunCompanyStat(statType)                            
                + GetGunTalentStat(statType) 
                + GetGunAddonStat(statType)
                + GetGunFamilyStat(statType);
        }

        public float GetGunScore(uint targetLevel = 0)
        {
            float GunPowerValue = 0.0f;

	        // targetLevel 0 means the current level through the cached master entry; any other
	        // value looks up the master entry for that level to project its base score.
	        if (0 == targetLevel)
	        {
		        GunPowerValue = this.MasterGun.GetBaseGunScore();
	        }
	        else
	        {
		        GunPowerValue = MasterTable.Instance.GetMasterGunInfo(gun_master_id, targetLevel).GetBaseGunScore();
	        }

	        WAS_GunAddOn addOn1 = Singleton.Singleton<LocalUserData>.Instance.GetGunAddOn(gun_addon_master_id1);
	        // An add-on id not found in the local user's collection counts as level 0 for its
	        // ratio.
	        float AddOn1Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio((addOn1 == null ? 0 : addOn1.gun_addon_level));

	        WAS_GunAddOn addOn2 = Singleton.Singleton<LocalUserData>.Instance.GetGunAddOn(gun_addon_master_id2);
	        float AddOn2Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio((addOn2 == null ? 0 : addOn2.gun_addon_level));

	        WAS_GunAddOn addOn3 = Singleton.Singleton<LocalUserData>.Instance.GetGunAddOn(gun_addon_master_id3);
	        float AddOn3Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio((addOn3 == null ? 0 : addOn3.gun_addon_level));

	        GunCompanyFriendshipInfo friendship = Singleton.Singleton<LocalUserData>.Instance.GetGunCompanyFriendship(gun_company_master_id);
	        float FrendShipPower = 0.0f;
            // Starts from the current friendship level; only a projection to a target level may
            // raise it.
            uint targetCompanyFriendLevel = friendship.gun_company_friendship_level;
	        if (0 != targetLevel)
	        {
		        MasterGunFriendshipPoint FriendPointInfo = MasterTable.Instance.GetMasterGunFriendshipPoint(gun_company_master_id, this.MasterGun.Rarity_TGunRarity_ID);
                // Friendship points the extra gun levels would earn; e.g. going from level 3 to 5
                // at 40 points per level gives 2 * 40 = 80.
                uint needPoint = (targetLevel- gun_level) * FriendPointInfo.Points;

                GunCompanyFriendshipInfo friendshipInfo = Singleton.Singleton<LocalUserData>.Instance.GetGunCompanyFriendship(gun_company_master_id);
                // Points still missing to finish the current friendship level; e.g. a max of 100
                // with 70 current leaves 30.
                uint LeftPoint = (friendshipInfo.gun_company_friendship_max_point - friendshipInfo.gun_company_friendship_point);
                uint targetLevelTemp = friendship.gun_company_friendship_level;

                // If the earned points cover the rest of the current level, that level counts as
                // completed. The remainder (80 - 30 = 50 in the example) goes with the next level
                // to GetUpgradableGunFriendShipLevel, whose result becomes the friendship level;
                // otherwise the current level is kept.
                if (LeftPoint <= needPoint)
		        {
			        targetLevelTemp++;
			        needPoint -= LeftPoint;
			        targetCompanyFriendLevel = MasterTableClassified.Instance.GetUpgradableGunFriendShipLevel(gun_company_master_id, targetLevelTemp, needPoint);
		        }
	        }	       

	        FrendShipPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FriendshipRatio(targetCompanyFriendLevel);

	        float TalentPower = MasterTable.Instance.GetMasterAttDefScoreBuff_AttTalentRatio(Singleton.Singleton<LocalUserData>.Instance.GetTalentPointsByType(WASObject_Talent.TalentType.AttackType));
	        float FamilyPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FamilyRatio(Singleton.Singleton<LocalUserData>.Instance.family == null ? 0 : Singleton.Singleton<LocalUserData>.Instance.family.family_level);

	        // All ratios add to a base of 1; e.g. a base of 1000 with add-ons at 0.05 each,
	        // friendship 0.1, talent 0.2 and family 0 gives 1000 * 1.45 = 1450.
	        float PowerValue = GunPowerValue * (1.0f + AddOn1Power + AddOn2Power + AddOn3Power + FrendShipPower + TalentPower + FamilyPower);

	        return PowerValue;
        }

        /// <summary>
        /// Uses the same formula as the instance version, but the caller supplies every level and
        /// point value, so no local user data or friendship projection is involved.
        /// </summary>
        public static float GetGunScore(
            uint gunMasterID, uint gunlevel, 
            uint addon1Level, uint addon2Level, uint addon3Level, uint companyLevel, 
            uint talentPoint, uint familyLevel       
            )
        {
            float GunPowerValue = MasterTable.Instance.GetMasterGunInfo(gunMasterID, gunlevel).GetBaseGunScore();
            float AddOn1Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio(addon1Level);
            float AddOn2Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio(addon2Level);
            float AddOn3Power = MasterTable.Instance.GetMasterAttDefScoreBuff_AddOnRatio(addon3Level);
            float FrendShipPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FriendshipRatio(companyLevel);
            float TalentPower = MasterTable.Instance.GetMasterAttDefScoreBuff_AttTalentRatio(talentPoint);
            float FamilyPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FamilyRatio(familyLevel);
            float PowerValue = GunPowerValue * (1.0f + AddOn1Power + AddOn2Power + AddOn3Power + FrendShipPower + TalentPower + FamilyPower);
            return PowerValue;
        }        

        public UInt32 SkillID
        {
            get
            {
                return MasterGun.SkillID_TSkill_ID;
            }
        }

        public UInt32 GetEquippedAddOnID(GunAddOnSlotNumber slot)
        {
            switch(slot)
            {
                case GunAddOnSlotNumber.Slot1:
                    return gun_addon_master_id1;
                case GunAddOnSlotNumber.Slot2:
                    return gun_addon_master_id2;
                case GunAddOnSlotNumber.Slot3:
                    return gun_addon_master_id3;
                default:
                    return 0;
            }
        }

        public bool CheckAddOnEquipped(UInt32 addOnID)
        {
            if(gun_addon_master_id1 == addOnID)
            {
                return true;
            }
            if(gun_addon_master_id2 == addOnID)
            {
                return true;
            }
            if(gun_addon_master_id3 == addOnID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the 1-based slot of the first match, or 0 when the add-on isn't fitted.
        /// </summary>
        public UInt32 GetEquippedAddOnSlotNumber(UInt32 addOnID)
        {
            if(gun_addon_master_id1 == addOnID)
            {
                return 1;
            }
            if(gun_addon_master_id2 == addOnID)
            {
                return 2;
            }
            if(gun_addon_master_id3 == addOnID)
            {
                return 3;
            }
            return 0;
        }

        public UInt32 GetAddOnSlotUnLockLevel(GunAddOnSlotNumber slot)
        {
            MasterGunAddOnSlot MasterInfo = MasterTable.Instance.GetMasterGunAddOnSlot(gun_master_id);
            if(MasterInfo == null)
            {
                MafiaDebug.Debug.LogErrorFormat("GetAddOnSlotUnLockLevel - Invalid Slot Info Gun : {0}", gun_master_id);
                // Missing slot data logs an error and returns UInt32.MaxValue, which is above any
                // smaller gun_level, so comparing it against the level keeps the slot locked.
                return UInt32.MaxValue;
            }

            switch (slot)
            {
                case GunAddOnSlotNumber.Slot1:
                    return MasterInfo.Unlock_Slot1;
                case GunAddOnSlotNumber.Slot2:
                    return MasterInfo.Unlock_Slot2;
                case GunAddOnSlotNumber.Slot3:
                    return MasterInfo.Unlock_Slot3;
                default:
                    return UInt32.MaxValue;
            }
        }

        public bool IsUnLockedSlot(GunAddOnSlotNumber slot)
        {
            MasterGunAddOnSlot MasterInfo = MasterTable.Instance.GetMasterGunAddOnSlot(gun_master_id);
            if (MasterInfo == null)
            {
                MafiaDebug.Debug.LogErrorFormat("IsUnLockedSlot - Invalid Slot Info Gun : {0}", gun_master_id);
                return false;
            }


            switch (slot)
            {
                case GunAddOnSlotNumber.Slot1:
                    // A slot opens once gun_level reaches its unlock level; e.g. Unlock_Slot3 = 20
                    // opens at level 20, not at 19.
                    return (MasterInfo.Unlock_Slot1 <= gun_level);
                case GunAddOnSlotNumber.Slot2:
                    return (MasterInfo.Unlock_Slot2 <= gun_level);
                case GunAddOnSlotNumber.Slot3:
                    return (MasterInfo.Unlock_Slot3 <= gun_level);
                default:
                    return false;
            }
        }

        // Get asset keys because of memory
        public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            List<PrepareAsset> assetList = new List<PrepareAsset>();

            // Returns an empty list when no master entry exists for this id and level.
            if(MasterGun != null) {
                assetList.AddRange(MasterGun.GetLoadAssetKeyList(assetType));
            }

            return assetList;
        }
    }

    /// <summary>
    /// Adds per-gun levels for friendship, the three add-ons and family, matching the inputs of the
    /// static GetGunScore.
    /// </summary>
    public class WAS_ChallengeGunInfo : WAS_GunInfo
    {
        public UInt32 gun_id;
        public UInt32 gun_company_friendship_level; 
        public UInt32 gun_addon_level1;
        public UInt32 gun_addon_level2;
        public UInt32 gun_addon_level3;
        public UInt32 family_level;
    }    
}
