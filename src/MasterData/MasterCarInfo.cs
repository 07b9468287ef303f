using System.Collections.Generic;

namespace MasterData
{
    /// <summary>
    /// One car at one level. CarTable reads the columns by position, so the field order follows the
    /// Car CSV up to SkillID3.
    /// </summary>
    [System.Serializable]
    public class MasterCarInfo
    {
        public uint ID;
        public uint CarID;
        public string Name;
        public string LocalName;
        public uint DefaultSkin_TCarSkin_ID;
        public uint Level;
        public uint LevelUpGold;
        public float HP;
        public float Armor;
        public float Mobility;
        public float WaitTimeMin;
        public float WaitTimeMax;
        public float Distance;
        public float MalfunctionPoint1;
        public float MalfunctionPoint2;
        public uint SoundIdx;
        public uint SkillID1;
        public uint SkillID2;
        public uint SkillID3;
        public uint UnlockUserLevel;
        public string SimpleIcon_Sprite;

        public string GetCarName()
        {
            if (LocalName != null)
                return Localization.Get(LocalName);
            return LocalName;
        }

        /// <summary>
        /// Mobility is shown times 100, e.g. 1.25 shows as 125; HP and armor are shown as they are.
        /// </summary>
        public float GetCarStatMultiplierForUI(CarStatType statType)
        {
            if (statType == CarStatType.Mobility)
                return 100f;
            return 1f;
        }

        public float GetCarStatForUI(CarStatType statType)
        {
            switch (statType)
            {
                case CarStatType.HP:
                    return HP * GetCarStatMultiplierForUI(statType);
                case CarStatType.Armor:
                    return Armor * GetCarStatMultiplierForUI(statType);
                case CarStatType.Mobility:
                    return Mobility * GetCarStatMultiplierForUI(statType);
            }
            // An unknown type returns -1, as WAS_CarStat does.
            return -1.0f;
        }

        /// <summary>
        /// The HP the car can take before armor runs out: damage taken is damage * 100 / (100 + armor),
        /// so HP 1000 with armor 50 scores 1500.
        /// </summary>
        public float GetCarScore()
        {
            return HP * (100f + Armor) / 100f;
        }

        /// <summary>
        /// The car's skill IDs in slot order, leaving out empty (zero) slots.
        /// </summary>
        public uint[] GetSpecialSkillList()
        {
            List<uint> skills = new List<uint>();
            if (SkillID1 != 0)
                skills.Add(SkillID1);
            if (SkillID2 != 0)
                skills.Add(SkillID2);
            if (SkillID3 != 0)
                skills.Add(SkillID3);
            return skills.ToArray();
        }

        /// <summary>
        /// The default skin's prefab first, then the assets of each skill that has a row.
        /// </summary>
        public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            List<PrepareAsset> result = new List<PrepareAsset>();

            MasterCarSkinInfo skin = MasterTable.Instance.GetMasterCarSkinInfo(DefaultSkin_TCarSkin_ID);
            if (skin != null && !string.IsNullOrEmpty(skin.Prefab))
                result.Add(new PrepareAsset(new LoadedAssetKey(skin.Prefab_AsserBundleName, skin.Prefab), assetType));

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
