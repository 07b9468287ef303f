using System.Collections.Generic;

namespace MasterData
{
    /// <summary>
    /// One skill at one level. SkillTable reads the columns by position, so the field order follows
    /// the Skill CSV up to SpawnEffectID_3; the charging IDs come only from the master data.
    /// </summary>
    [System.Serializable]
    public class MasterSkill
    {
        public uint ID;
        public uint SkillTypeID;
        public uint SkillGroupID;
        public string Desc;
        public uint Level;
        public string LocalName;
        public string LocalDesc;
        public string LocalTierDesc;
        public string BehaviourName;
        public uint ConditionToUse;
        public uint SkillType;
        public int CoolType;
        public uint StackMax;
        public float CoolTime;
        public string SkillEffect;
        public uint BTNPosition;
        public string Skill_AssetBundleName;
        public string SkillBTName;
        public string SkillBtnPrefab;
        public string Icon_AssetBundleName;
        public uint Tier;
        public string Icon;
        public uint DamageEffectID_1;
        public uint DamageEffectID_2;
        public uint StatusEffectID_1;
        public uint StatusEffectID_2;
        public uint StatusEffectID_3;
        public uint SpawnEffectID_1;
        public uint SpawnEffectID_2;
        public uint SpawnEffectID_3;
        public uint SkillChargingID_1;
        public uint SkillChargingID_2;
        public uint SkillChargingID_3;

        /// <summary>
        /// The localized LocalDesc, filled with the descriptions of the skill's damage effects and
        /// then of its status effects, in slot order. Empty or missing slots add no argument.
        /// </summary>
        public string SkillDesc
        {
            get { return Localization.Format(LocalDesc, GetDescParam()); }
        }

        /// <summary>
        /// For a passive skill, whose status effects are applied as soon as it is prepared, their
        /// descriptions one per line; empty for any other skill.
        /// </summary>
        public string PassiveDesc
        {
            get
            {
                MAFIA.SKILL_ACTION_TYPE actionType = (MAFIA.SKILL_ACTION_TYPE)SkillType;
                if (actionType != MAFIA.SKILL_ACTION_TYPE.PASSIVE && actionType != MAFIA.SKILL_ACTION_TYPE.PASSIVE_ACTIVE)
                    return string.Empty;

                return string.Join("\n", StatusEffectDescriptions().ToArray());
            }
        }

        object[] GetDescParam()
        {
            List<object> retVal = new List<object>();

            uint[] damages = new uint[] { DamageEffectID_1, DamageEffectID_2 };
            for (int i = 0; i < damages.Length; ++i)
            {
                if (damages[i] == 0)
                    continue;
                MasterSkillDamage damage = MasterTable.Instance.GetMasterSkillDamage(damages[i]);
                if (damage != null)
                    retVal.Add(damage.SkillDamageDesc);
            }

            foreach (string description in StatusEffectDescriptions())
                retVal.Add(description);

            return retVal.ToArray();
        }

        List<string> StatusEffectDescriptions()
        {
            List<string> descriptions = new List<string>();
            uint[] statusEffects = new uint[] { StatusEffectID_1, StatusEffectID_2, StatusEffectID_3 };
            for (int i = 0; i < statusEffects.Length; ++i)
            {
                if (statusEffects[i] == 0)
                    continue;
                MasterSkillStatusEffect se = MasterTable.Instance.GetMasterSkillStatusEffet(statusEffects[i]);
                if (se != null)
                    descriptions.Add(se.Description);
            }
            return descriptions;
        }

        /// <summary>
        /// The skill's button and behaviour tree from its own bundle, its behaviour prefab, its
        /// icon, then the assets of its status effects and spawns. Empty names are skipped.
        /// </summary>
        public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            List<PrepareAsset> result = new List<PrepareAsset>();

            if (!string.IsNullOrEmpty(Skill_AssetBundleName))
            {
                if (!string.IsNullOrEmpty(SkillBTName))
                    result.Add(new PrepareAsset(new LoadedAssetKey(Skill_AssetBundleName, SkillBTName), assetType));
                if (!string.IsNullOrEmpty(SkillBtnPrefab))
                    result.Add(new PrepareAsset(new LoadedAssetKey(Skill_AssetBundleName, SkillBtnPrefab), assetType));
            }

            // ItemManager.CreateSkillBehaviourPrefab loads behaviours from this bundle.
            if (!string.IsNullOrEmpty(BehaviourName))
                result.Add(new PrepareAsset(new LoadedAssetKey("battle__skill__behaviour", BehaviourName), assetType));

            if (!string.IsNullOrEmpty(Icon_AssetBundleName) && !string.IsNullOrEmpty(Icon))
                result.Add(new PrepareAsset(new LoadedAssetKey(Icon_AssetBundleName, Icon), assetType));

            uint[] statusEffects = new uint[] { StatusEffectID_1, StatusEffectID_2, StatusEffectID_3 };
            for (int i = 0; i < statusEffects.Length; ++i)
            {
                if (statusEffects[i] == 0)
                    continue;
                MasterSkillStatusEffect se = MasterTable.Instance.GetMasterSkillStatusEffet(statusEffects[i]);
                if (se != null)
                    result.AddRange(se.GetLoadAssetKeyList(assetType));
            }

            uint[] spawns = new uint[] { SpawnEffectID_1, SpawnEffectID_2, SpawnEffectID_3 };
            for (int i = 0; i < spawns.Length; ++i)
            {
                if (spawns[i] == 0)
                    continue;
                MasterSkillSpawn spawn = MasterTable.Instance.GetMasterSkillSpawn(spawns[i]);
                if (spawn != null)
                    result.AddRange(spawn.GetLoadAssetKeyList(assetType));
            }

            return result;
        }
    }
}
