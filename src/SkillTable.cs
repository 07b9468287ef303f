/*
 * Keeps skill rows keyed by ID, loaded from the "Skill" CSV or copied from the master skill list,
 * and converts a row into a cSkillInfo. Conversion copies the scalar fields and clamps the charge
 * count. It then resolves up to three status effect IDs and three charging IDs through the status
 * effect and charging tables held by CSVManager. Those tables need to be filled before
 * TocSkillInfo runs. Effect or charging rows that cannot be found are left out rather than stored
 * as null.
 */
using UnityEngine;
using System;
using System.Linq;

public class SkillTable : CSVTableBase<uint, MasterData.MasterSkill> 
{
	// Table file name
	private const string fileName = "Skill";
	
	public SkillTable() {}
	
	/// <summary>
	/// With load false the table stays empty until SetFromMasterTable or LoadTable fills it.
	/// </summary>
	public static SkillTable CreateTable (bool load)
	{
        SkillTable vtable = new SkillTable();
        if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return vtable;
	}
	
	protected override void _LoadInfo()
	{
		int i=0;
		// Starts at row 1, leaving the first row unread; each later row becomes one MasterSkill.
		for(int readCnt=1;readCnt<tableHeight;++readCnt)
		{
			i=0;
			MasterData.MasterSkill newInfo = new MasterData.MasterSkill();
			
            // Fields are read in strict column order through the incrementing i, so this sequence
            // has to mirror the CSV layout column for column.
            ReadNext(ref newInfo.ID,				i++,	readCnt);  
            ReadNext(ref newInfo.SkillTypeID,	i++,	readCnt);  
            ReadNext(ref newInfo.SkillGroupID,	i++,	readCnt);  
            ReadNext(ref newInfo.Desc,	        i++,	readCnt);
            ReadNext(ref newInfo.Level,				i++,	readCnt);              //스킬 레벨
			
            ReadNext(ref newInfo.LocalName,			i++,	readCnt);              //로컬이름
            ReadNext(ref newInfo.LocalDesc,			i++,	readCnt);              //로컬설명
            ReadNext(ref newInfo.LocalTierDesc,		i++,	readCnt);              //로컬 티어 설명

            ReadNext(ref newInfo.BehaviourName,		i++,	readCnt);              //스킬 이펙트 스크립트
			
            ReadNext(ref newInfo.ConditionToUse,	i++,	readCnt);              //스킬 사용 조건 적용여부
            ReadNext(ref newInfo.SkillType,			i++,	readCnt);              //액션값 타입
            ReadNext(ref newInfo.CoolType,			i++,	readCnt);              //쿨타임 타입 0 차지 스킬 사용시에만 쿨 시작
            ReadNext(ref newInfo.StackMax,			i++,	readCnt);              //최대 충전 수
            ReadNext(ref newInfo.CoolTime,			i++,	readCnt);              //스킬 쿨타임
            ReadNext(ref newInfo.SkillEffect,		i++,	readCnt);              //이펙트 이름
            ReadNext(ref newInfo.BTNPosition,		i++,	readCnt);              //버튼 위치값
			
            ReadNext(ref newInfo.Skill_AssetBundleName, i++, readCnt);       //스킬 버튼 에셋 번들 이름
            ReadNext(ref newInfo.SkillBTName,	i++,	readCnt);              //스킬버튼 스크립트
            ReadNext(ref newInfo.SkillBtnPrefab	,	i++,	readCnt);              //스킬버튼 프리팹 이름
					
            ReadNext(ref newInfo.Icon_AssetBundleName,  i++, readCnt);       //스킬버튼 아이콘 에셋번들이름
            ReadNext(ref newInfo.Tier,          i++, readCnt);              //티어
            ReadNext(ref newInfo.Icon,          i++, readCnt);              //UI아이콘 이름
					
            ReadNext(ref newInfo.DamageEffectID_1,	i++,	readCnt);              //대미지 주는 이펙트 행동 코드1 
            ReadNext(ref newInfo.DamageEffectID_2,	i++,	readCnt);              //대미지 주는 이펙트 행동 코드2

            ReadNext(ref newInfo.StatusEffectID_1,	i++,	readCnt);              //스테이터스 이펙트 행동 코드 1
            ReadNext(ref newInfo.StatusEffectID_2,	i++,	readCnt);              //스테이터스 이펙트 행동 코드 2
            ReadNext(ref newInfo.StatusEffectID_3,	i++,	readCnt);              //스테이터스 이펙트 행동 코드 3

            ReadNext(ref newInfo.SpawnEffectID_1,	i++,	readCnt);              //소환으로 막아주는 이펙트 행동 코드 1
            ReadNext(ref newInfo.SpawnEffectID_2,	i++,	readCnt);              //소환으로 막아주는 이펙트 행동 코드 2
            ReadNext(ref newInfo.SpawnEffectID_3,	i++,	readCnt);              //소환으로 막아주는 이펙트 행동 코드 3
			
			// A duplicate ID makes Dictionary.Add throw and halts loading.
			tableData.Add(newInfo.ID, newInfo);
		}
	}
	
    public override void SetFromMasterTable()
    {
        // Clearing empties the old dictionary object itself before the field is pointed at the new
        // one; ToDictionary also throws if two master rows share an ID.
        tableData.Clear();
        tableData = MasterTable.Instance.master_skill.ToDictionary(v => v.ID, v => v);
    }

    public cSkillInfo TocSkillInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            // ID 0 returns null quietly, while any other unknown ID is logged as an error before
            // returning null.
            if (id > 0) Debug.LogError(string.Format("Cant find SkillTableID!! : ID:{0}", id));
            return null;
        }
        return TocSkillInfo(tableData[id]);
    }

    public static cSkillInfo TocSkillInfo(MasterData.MasterSkill tableInfo)
    {
        cSkillInfo skillInfo = new cSkillInfo();
        skillInfo.skillId = Convert.ToUInt32(tableInfo.ID);
        skillInfo.skillTypeID = tableInfo.SkillTypeID;
        skillInfo.skillGroupID = Convert.ToUInt32(tableInfo.SkillGroupID);
        // SkillType becomes an int and is cast without range checking, so an undefined number
        // yields an enum value with no named member instead of an error.
        skillInfo.skillType = (MAFIA.SKILL_ACTION_TYPE)Convert.ToInt32(tableInfo.SkillType);
        skillInfo.skillCoolType = (MAFIA.SKILL_COOL_TYPE)tableInfo.CoolType;
        skillInfo.maxChargeCount = tableInfo.StackMax;
        // StackMax below 1 is raised to 1, so 0 becomes 1 while 3 stays 3, and a skill holds at
        // least one charge.
        skillInfo.maxChargeCount = skillInfo.maxChargeCount < 1 ? 1 : skillInfo.maxChargeCount; // 최소 충전갯수는 1개
        skillInfo.coolTime = Convert.ToInt32(tableInfo.CoolTime);
        skillInfo.BTNPosition = tableInfo.BTNPosition;
        skillInfo.skillEffect = Convert.ToString(tableInfo.SkillEffect);
        skillInfo.Skill_AssetBundleName = tableInfo.Skill_AssetBundleName;
        skillInfo.SkillBTName = Convert.ToString(tableInfo.SkillBTName);
        skillInfo.skillBtnPrefab = Convert.ToString(tableInfo.SkillBtnPrefab);
        skillInfo.tier = tableInfo.Tier;
        skillInfo.skillIcon = Convert.ToString(tableInfo.Icon);
        skillInfo.conditionToUse = (MAFIA.SKILL_USE_CONDITION)(int)tableInfo.ConditionToUse;
        skillInfo.behaviourName = Convert.ToString(tableInfo.BehaviourName);
        skillInfo.statusEffectInfos = new System.Collections.Generic.Dictionary<uint, cSatausEffectInfo>();

        // Each lookup returns null for an ID missing from the status effect table, including 0,
        // which drops that slot; a nonzero missing ID is also logged there.
        cSatausEffectInfo statusEffect01 = CSVManager.Instance.skill_Status_EffectTable.TocSatausEffectInfo(tableInfo.StatusEffectID_1);
        cSatausEffectInfo statusEffect02 = CSVManager.Instance.skill_Status_EffectTable.TocSatausEffectInfo(tableInfo.StatusEffectID_2);
        cSatausEffectInfo statusEffect03 = CSVManager.Instance.skill_Status_EffectTable.TocSatausEffectInfo(tableInfo.StatusEffectID_3);

        // Entries are keyed by effect ID, so two slots naming the same found effect would make Add
        // throw; set IDs have to differ.
        if (statusEffect01 != null)
            skillInfo.statusEffectInfos.Add(tableInfo.StatusEffectID_1, statusEffect01);
        if (statusEffect02 != null)
            skillInfo.statusEffectInfos.Add(tableInfo.StatusEffectID_2, statusEffect02);
        if (statusEffect03 != null)
            skillInfo.statusEffectInfos.Add(tableInfo.StatusEffectID_3, statusEffect03);

        skillInfo.DamageEffectID_1 = tableInfo.DamageEffectID_1;
        skillInfo.DamageEffectID_2 = tableInfo.DamageEffectID_2;
        skillInfo.SpawnEffectID_1 = tableInfo.SpawnEffectID_1;
        skillInfo.SpawnEffectID_2 = tableInfo.SpawnEffectID_2;
        skillInfo.SpawnEffectID_3 = tableInfo.SpawnEffectID_3;
        // The raw IDs are copied too, so callers still see the configured IDs even for slots whose
        // lookup failed and were left out of the dictionaries.
        skillInfo.StatusEffectID_1 = tableInfo.StatusEffectID_1;
        skillInfo.StatusEffectID_2 = tableInfo.StatusEffectID_2;
        skillInfo.StatusEffectID_3 = tableInfo.StatusEffectID_3;
        skillInfo.SkillChargingID_1 = tableInfo.SkillChargingID_1;
        skillInfo.SkillChargingID_2 = tableInfo.SkillChargingID_2;
        skillInfo.SkillChargingID_3 = tableInfo.SkillChargingID_3;


        skillInfo.skillChargingInfos = new System.Collections.Generic.Dictionary<uint, cSkillChargingInfo>();
        // Charging IDs are resolved the same way through the charging table: null results are
        // skipped and found entries are keyed by charging ID.
        cSkillChargingInfo CharginInfo01 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(tableInfo.SkillChargingID_1);
        cSkillChargingInfo CharginInfo02 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(tableInfo.SkillChargingID_2);
        cSkillChargingInfo CharginInfo03 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(tableInfo.SkillChargingID_3);

        if (CharginInfo01 != null)
            skillInfo.skillChargingInfos.Add(tableInfo.SkillChargingID_1, CharginInfo01);
        if (CharginInfo02 != null)
            skillInfo.skillChargingInfos.Add(tableInfo.SkillChargingID_2, CharginInfo02);
        if (CharginInfo03 != null)
            skillInfo.skillChargingInfos.Add(tableInfo.SkillChargingID_3, CharginInfo03);

        return skillInfo;
    }
}
