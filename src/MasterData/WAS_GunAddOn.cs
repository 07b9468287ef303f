/*
 * Represents an owned gun add-on card stack and a promotion material count. The add-on mirrors the
 * accessory rules: upgradeable needs the full card count below the level cap, equipped is status
 * 1, and its sort order compares rarity, upgradeability, level and id in turn. Its master entry is
 * looked up on each access, not cached.
 */
using UnityEngine;
using System;

namespace MasterData
{
    public class WAS_GunAddOn
    {       
        public UInt64 account_idx;
        public UInt32 gun_addon_master_id;  
        public UInt32 gun_addon_level;  
        public UInt32 gun_addon_max_level;  
        public UInt32 gun_addon_count;  
        public UInt32 gun_addon_max_count;  
        public UInt32 gun_addon_status; 

        public MasterGunAddOn MasterData
        {
            get
            {
                return MasterTable.Instance.GetMasterGunAddOn(gun_addon_master_id, gun_addon_level);
            }
        }

        public string GetAddOnName()
        {
            return MasterData.GetAddOnName();
        }

        public bool IsUpgradeable
	    {
		    get
		    {
			    return gun_addon_count >= gun_addon_max_count && !IsMaxLevel;
            }
	    }

	    public bool IsEquipped
	    {
		    get
		    {
			    return 1 == gun_addon_status;
		    }
	    }

	    public bool IsMaxLevel
	    {
		    get
		    {
			    return gun_addon_level == gun_addon_max_level;
		    }
	    }

	    public int CompareAddOn(WAS_GunAddOn other)
	    {
            int comparer;
		    // The operands are swapped so higher rarity ids sort first. The later level tie-break
		    // is also descending, and only the master id compares ascending.
		    comparer = other.MasterData.Rarity_TGunAddonRarity_ID.CompareTo(MasterData.Rarity_TGunAddonRarity_ID);

		    if (0 == comparer)
		    {
                comparer = DefsCompare.CompareBool(IsUpgradeable, other.IsUpgradeable);

			    if (0 == comparer)
			    {
				    comparer = other.gun_addon_level.CompareTo(gun_addon_level);

				    if (0 == comparer)
				    {
					    comparer = gun_addon_master_id.CompareTo(other.gun_addon_master_id);
				    }
			    }
		    }

		    return comparer;
	    }

	    public bool EnoughCardsAndMoney()
	    {
		    // Level-up gold comes from the master entry at the current level.
		    return IsUpgradeable && Singleton.Singleton<LocalUserData>.Instance.IsEnoughGold(MasterData.LevelUpGold);
	    }
    }

    public class WAS_PromoteMaterial
    {
        public UInt64 account_idx;
        public UInt32 promote_material_master_id; 
        public UInt32 promote_material_count; 
        public UInt32 promote_material_grade;
    }
}
