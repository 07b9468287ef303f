/*
 * Describes one skill: IDs, action and cooldown types, charge count and cooldown seconds, asset
 * names, a use condition, numbered slot IDs for damage, spawn, status and charging effects, and
 * uint-keyed maps of status-effect and charging infos. The GetId overloads turn a slot enum into
 * the matching stored ID. Clone gives a deep copy through the protected copy constructor. cGunInfo
 * and cUnitBaseInfo clone their skill maps through it, so changes here reach their copies.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class cSkillInfo {
    public uint skillId = 0;
    public uint skillTypeID = 0;
    public uint skillGroupID = 0;

    // enum 스킬 타입
    public MAFIA.SKILL_ACTION_TYPE skillType;
    public MAFIA.SKILL_COOL_TYPE skillCoolType;
    public uint maxChargeCount = 0;	                     // 최대 충전횟수
    public float coolTime = 0;	                             // 쿨타임 ( 초 )

    // 스킬 경로 기입 ( 오토로  Prefab 읽어오는 형태로 결정 )
    public string skillEffect;
    public uint BTNPosition = 0;  // 버튼 위치 변경되면 항상 이곳 변경해줘야함. 레퍼런스같이 찾지 말자..

    // 에셋 번들 관련 스킬 스크립트, 버튼, 아이콘 넣어둘 번들 이름은 하나로 통일하기. 분리하지 말기
    public string Skill_AssetBundleName;

    // 행동 트리 명
    public string SkillBTName;
   
    public string skillBtnPrefab;
    public string skillIcon;
    public uint tier = 0;
    public MAFIA.SKILL_USE_CONDITION conditionToUse;

    public string behaviourName;

    public Dictionary<uint, cSatausEffectInfo> statusEffectInfos;
    public Dictionary<uint, cSkillChargingInfo> skillChargingInfos;

    public uint DamageEffectID_1 = 0;
    public uint DamageEffectID_2 = 0;


    public uint SpawnEffectID_1 = 0;
    public uint SpawnEffectID_2 = 0;
    public uint SpawnEffectID_3 = 0;

    public uint StatusEffectID_1 = 0;
    public uint StatusEffectID_2 = 0;
    public uint StatusEffectID_3 = 0;

    public uint SkillChargingID_1 = 0;
    public uint SkillChargingID_2 = 0;
    public uint SkillChargingID_3 = 0;

    public cSkillInfo()
    {
    }

    protected cSkillInfo(cSkillInfo that)
    {
        this.skillId = that.skillId;
        this.skillTypeID = that.skillTypeID;
        this.skillGroupID = that.skillGroupID;
        this.skillType = that.skillType;


        this.skillCoolType = that.skillCoolType;

        this.maxChargeCount = that.maxChargeCount;
        // A copy never has fewer than one charge: a source value of 0 becomes 1 while 3 stays 3,
        // so a clone can differ from its source here.
        this.maxChargeCount = this.maxChargeCount < 1 ? 1 : this.maxChargeCount;

        this.coolTime = that.coolTime;
        this.skillEffect = that.skillEffect;

        this.BTNPosition = that.BTNPosition;

        this.Skill_AssetBundleName = that.Skill_AssetBundleName;
        this.SkillBTName = that.SkillBTName;

        this.skillBtnPrefab = that.skillBtnPrefab;
        this.skillIcon = that.skillIcon;
        this.tier = that.tier;
        this.conditionToUse = that.conditionToUse;

        this.behaviourName = that.behaviourName;

        this.DamageEffectID_1 = that.DamageEffectID_1;
        this.DamageEffectID_2 = that.DamageEffectID_2;

        this.SpawnEffectID_1 = that.SpawnEffectID_1;
        this.SpawnEffectID_2 = that.SpawnEffectID_2;
        this.SpawnEffectID_3 = that.SpawnEffectID_3;

        this.StatusEffectID_1 = that.StatusEffectID_1;
        this.StatusEffectID_2 = that.StatusEffectID_2;
        this.StatusEffectID_3 = that.StatusEffectID_3;

        this.SkillChargingID_1 = that.SkillChargingID_1;
        this.SkillChargingID_2 = that.SkillChargingID_2;
        this.SkillChargingID_3 = that.SkillChargingID_3;

        // The map is always created, so a clone's statusEffectInfos is never null even when the
        // source's was. Each value is copied by its own Clone, which throws if any entry is null.
        this.statusEffectInfos = new Dictionary<uint, cSatausEffectInfo>();
        if (that.statusEffectInfos != null)
        {
            foreach (KeyValuePair<uint, cSatausEffectInfo> kv in that.statusEffectInfos)
            {
                this.statusEffectInfos.Add(kv.Key, kv.Value.Clone());
            }
        }

        // This repeats the pattern for charging infos: a fresh map filled with clones of each
        // source entry under the same keys.
        this.skillChargingInfos = new Dictionary<uint, cSkillChargingInfo>();
        if (that.skillChargingInfos != null)
        {
            foreach(KeyValuePair<uint, cSkillChargingInfo> kv in that.skillChargingInfos)
            {
                this.skillChargingInfos.Add(kv.Key, kv.Value.Clone());
            }
        }
    }

    /// <summary>
    /// Slots 1 to 3 map onto SpawnEffectID_1 to _3, and any other enum value gives 0. Every ID
    /// field also starts at 0, so a caller cannot tell an unknown slot from an empty one.
    /// </summary>
    public uint GetId(MAFIA.SKILL_SPAWN_SLOT_NUM spawnSlotNum)
    {
        if (spawnSlotNum == MAFIA.SKILL_SPAWN_SLOT_NUM.SLOT01)
            return SpawnEffectID_1;
        if (spawnSlotNum == MAFIA.SKILL_SPAWN_SLOT_NUM.SLOT02)
            return SpawnEffectID_2;
        if (spawnSlotNum == MAFIA.SKILL_SPAWN_SLOT_NUM.SLOT03)
            return SpawnEffectID_3;

        return 0;
    }

    /// <summary>
    /// Only two damage slots exist, so anything but SLOT01 or SLOT02 returns 0.
    /// </summary>
    public uint GetId(MAFIA.SKILL_DAMAGE_SLOT_NUM dmgSlotNum)
    {
        if (dmgSlotNum == MAFIA.SKILL_DAMAGE_SLOT_NUM.SLOT01)
            return DamageEffectID_1;
        if (dmgSlotNum == MAFIA.SKILL_DAMAGE_SLOT_NUM.SLOT02)
            return DamageEffectID_2;

        return 0;
    }

    /// <summary>
    /// This does the same lookup for status effect IDs across three slots, returning 0 for any
    /// other value.
    /// </summary>
    public uint GetId(MAFIA.SKILL_SE_SLOT_NUM seSlotNum)
    {
        if (seSlotNum == MAFIA.SKILL_SE_SLOT_NUM.SLOT01)
            return StatusEffectID_1;
        if (seSlotNum == MAFIA.SKILL_SE_SLOT_NUM.SLOT02)
            return StatusEffectID_2;
        if (seSlotNum == MAFIA.SKILL_SE_SLOT_NUM.SLOT03)
            return StatusEffectID_3;

        return 0;
    }


    /// <summary>
    /// It is virtual so a derived class can return its own type, and the result gets its own
    /// dictionaries.
    /// </summary>
    public virtual cSkillInfo Clone()
    {
        return new cSkillInfo(this);
    }
}
