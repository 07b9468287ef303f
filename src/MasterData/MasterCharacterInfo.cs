using System.Collections.Generic;

namespace MasterData
{
    /// <summary>
    /// One character at one level. CharacterTable reads the columns by position, so the field order
    /// follows the Character CSV up to DriverShootDuration.
    /// </summary>
    [System.Serializable]
    public class MasterCharacterInfo
    {
        public uint ID;
        public uint CharacterID;
        public string Name;
        public string Description;
        public string AssetBundle;
        public string Prefab;
        public uint Type;
        public uint AIID;
        public uint Level;
        public uint LevelUpGold;
        public float HP;
        public float HPRegen;
        public float Armor;
        public float HPRegenMaxRatio;
        public float HPRegenStartTime;
        public float SitTimeRatio;
        public float StandTimeRatio;
        public float SwapTimeRatio;
        public float ReloadTimeRatio;
        public uint HeadCostumeID;
        public uint BodyCostumeID;
        public float HPBar;
        public float HPRegenBar;
        public uint GunID1;
        public uint GunID2;
        public uint SkillID1;
        public uint SkillID2;
        public uint SkillID3;
        public uint SkillID4;
        public uint SkillID5;
        public float DriverCooltime;
        public float DriverShootDuration;
        public float FirerateRatio;
        public uint UnlockUserLevel;

        /// <summary>
        /// The Type column read as the character's grade.
        /// </summary>
        public DefsCharacter.Enum_Character_Grade CharacterType
        {
            get { return (DefsCharacter.Enum_Character_Grade)Type; }
        }

        public string Local_Name
        {
            get { return Localization.Get(Name); }
        }

        public string Local_Desc
        {
            get { return Localization.Get(Description); }
        }

        public float GetCharacterStat(CharacterStatType statType)
        {
            switch (statType)
            {
                case CharacterStatType.HP:
                    return HP;
                case CharacterStatType.HP_REGEN:
                    return HPRegen;
                case CharacterStatType.HP_REGEN_MAX_RATIO:
                    return HPRegenMaxRatio;
                case CharacterStatType.HP_REGEN_START_TIME:
                    return HPRegenStartTime;
                case CharacterStatType.ARMOR:
                    return Armor;
            }
            // The reduce multipliers have no column here; like WAS_CharacterStat, an unknown stat
            // returns -1.
            return -1.0f;
        }

        /// <summary>
        /// The HP the character can take before armor runs out: damage taken is
        /// damage * 100 / (100 + armor), so HP 400 with armor 25 scores 500.
        /// </summary>
        public float GetCharacterScore()
        {
            return HP * (100f + Armor) / 100f;
        }

        /// <summary>
        /// The character's skill IDs in slot order, leaving out empty (zero) slots.
        /// </summary>
        public uint[] GetSpecialSkillList()
        {
            List<uint> skills = new List<uint>();
            uint[] slots = new uint[] { SkillID1, SkillID2, SkillID3, SkillID4, SkillID5 };
            for (int i = 0; i < slots.Length; ++i)
            {
                if (slots[i] != 0)
                    skills.Add(slots[i]);
            }
            return skills.ToArray();
        }

        /// <summary>
        /// The character prefab first, then the assets of each skill that has a row.
        /// </summary>
        public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            List<PrepareAsset> result = new List<PrepareAsset>();
            result.Add(new PrepareAsset(new LoadedAssetKey(AssetBundle, Prefab), assetType));

            uint[] skills = GetSpecialSkillList();
            for (int i = 0; i < skills.Length; ++i)
            {
                MasterSkill skill = MasterTable.Instance.GetMasterSkill(skills[i]);
                if (skill != null)
                    result.AddRange(skill.GetLoadAssetKeyList(assetType));
            }

            return result;
        }
    }
}
