using UnityEngine;
using System;
using System.Linq;

   /// <summary>
   /// 스킬 정리된것 (인트)
   /// </summary>
public class Skill_Status_EffectTable : CSVTableBase<uint, MasterData.MasterSkillStatusEffect>
{
   	// Table file name
   	private const string fileName = "Skill_Status_Effect";
   
   	public Skill_Status_EffectTable() {}
   	
   	public static Skill_Status_EffectTable CreateTable (bool load)
   	{
           Skill_Status_EffectTable vtable = new Skill_Status_EffectTable();
   		if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
   		return vtable;
   	}
   	
   	/// <summary>
   	/// Row 0 is the header. The column order must match the CSV exactly, since each ReadNext uses
   	/// the next index.
   	/// </summary>
   	protected override void _LoadInfo()
   	{
   		int i=0;
   		for(int readCnt=1;readCnt<tableHeight;++readCnt)
   		{
   			i=0;
   			MasterData.MasterSkillStatusEffect newInfo = new MasterData.MasterSkillStatusEffect();
   			
   		        ReadNext(ref newInfo.StatusEffectID,					i++,	readCnt);  
   				ReadNext(ref newInfo.SkillID,	i++,	readCnt);
   				ReadNext(ref newInfo.StatusEffectGroupID,	i++,	readCnt);
   		        ReadNext(ref newInfo.Desc,					i++,	readCnt);  
   		        ReadNext(ref newInfo.Name,					i++,	readCnt);  
                ReadNext(ref newInfo.DescShort,				i++, readCnt);
   		        ReadNext(ref newInfo.Value_Desc,				i++,	readCnt);              //계산공식 이름.
   		        ReadNext(ref newInfo.Type,					i++,	readCnt);              //버프 타입
   		        ReadNext(ref newInfo.What,					i++,	readCnt);              //어떤 기능이 발동되는 이펙트인지
   		        ReadNext(ref newInfo.Value1,					i++,	readCnt);              //어떤 값이 늘어나는지
   		        ReadNext(ref newInfo.Value2,					i++,	readCnt);              //아래와 같음
   		        ReadNext(ref newInfo.Value3,					i++,	readCnt);              //아래와 같음
   		        ReadNext(ref newInfo.Value4,					i++,	readCnt);              //아래와 같음
   		        ReadNext(ref newInfo.RelatedStatus,			i++,	readCnt);              //이 STEF 가 같은 스킬에서 파생된 STEF와 연관 유무
   		        ReadNext(ref newInfo.StartConditionID,		i++,	readCnt);              //이 이펙트 가 시전 됬을때 
   		        ReadNext(ref newInfo.UpdateConditionID,		i++,	readCnt);              //이 이펙트 가 업데이트 됬을때
   		        ReadNext(ref newInfo.EndConditionID,			i++,	readCnt);              //이 이펙트가 시전되고 난 이후
   		        ReadNext(ref newInfo.NextSECondition,			i++,	readCnt);              //이펙트가 끝나고 다음 이펙트가 나갈 조건
   		        ReadNext(ref newInfo.NextSE1,					i++,	readCnt);              //이펙트 101 이 끝나고 다음 발동을 102번으로 이동시킴
   		        ReadNext(ref newInfo.NextSE2,					i++,	readCnt);              //이펙트 102 이 끝나고 다음 발동을 103번으로 이동시킴
   		        ReadNext(ref newInfo.NextSE3,					i++,	readCnt);              //이펙트 103 이 끝나고 다음 발동을 104번으로 이동시킴
   		        ReadNext(ref newInfo.NextSE4,					i++,	readCnt);              //이펙트 104 이 끝나고 다음 발동을 105번으로 이동시킴
   		        ReadNext(ref newInfo.NextSE5,					i++,	readCnt);              //이펙트 105 이 끝나고 다음 발동을 0으로 이동시킴
   		        ReadNext(ref newInfo.DeletePrevSE	,			i++,	readCnt);              //이펙트 제거? 이펙트 발동되면 이펙트가 제거됨?
   		        ReadNext(ref newInfo.CrossHairIndicator,					i++,	readCnt);              //크로스 헤어 인디케이터
   		        ReadNext(ref newInfo.Icon_AssetBundleName,          i++, readCnt);              //에셋번들이름
   		        ReadNext(ref newInfo.Icon,					i++,	readCnt);              //버프 아이콘
   		        ReadNext(ref newInfo.EffectPrefab01,					i++,	readCnt);              //이펙트 프리팹
   		        ReadNext(ref newInfo.EffectPrefab02,					i++,	readCnt);              //이펙트 프리팹
   		        ReadNext(ref newInfo.EffectPrefab03,					i++,	readCnt);              //이펙트 프리팹
   		        ReadNext(ref newInfo.StatusEffectBehaviourName	,													i++,	readCnt);              //스킬 이펙트 스크립트
   		        ReadNext(ref newInfo.Show_Icon,	i++,	readCnt);
   			
   			// Rows with ID 0 are skipped, so blank lines do not fail on a repeated key.
   			if(newInfo.StatusEffectID != 0)
               {
                   tableData.Add(newInfo.StatusEffectID, newInfo);
               }
   		}
   	}
	
	public override void SetFromMasterTable()
	{
		// A null master list leaves the existing data unchanged.
		if (MasterTable.Instance.master_skill_status_effect == null) return;
		tableData.Clear();
        tableData = MasterTable.Instance.master_skill_status_effect.ToDictionary(v => v.StatusEffectID, v => v);
	}

    /// <summary>
    /// Returns null for an unknown ID. SkillTable relies on this null to skip empty effect slots.
    /// ID 0 is not logged.
    /// </summary>
    public cSatausEffectInfo TocSatausEffectInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            if (id > 0) Debug.LogError(string.Format("Cant find SkillSETableID!! : ID:{0}", id));
            return null;
        }

        return TocSatausEffectInfo(tableData[id]);
    }

    /// <summary>
    /// The start, update and end conditions are resolved here, so the condition table must be
    /// loaded before this table is used.
    /// </summary>
    public static cSatausEffectInfo TocSatausEffectInfo(MasterData.MasterSkillStatusEffect tableInfo)
    {

        cSatausEffectInfo satausEffectInfo = new cSatausEffectInfo();

        // 스테이터스 이펙트
        satausEffectInfo.SEId = Convert.ToUInt32(tableInfo.StatusEffectID);

        // 스킬 Id
        satausEffectInfo.SkillId = Convert.ToUInt32(tableInfo.SkillID);

        // 연계된 스킬 Id
        satausEffectInfo.StatusEffectGroupID = Convert.ToUInt32(tableInfo.StatusEffectGroupID);

        // desc is taken from the Name column. Neither Desc nor Value_Desc is used here.
        satausEffectInfo.desc = Convert.ToString(tableInfo.Name);
        satausEffectInfo.descShort = Convert.ToString(tableInfo.DescShort);

        // 크로스 헤어 인디케이터
        satausEffectInfo.CrossHairIndicator = tableInfo.IsCrossHairIndicator;

        // 에셋 번들 이름
        satausEffectInfo.icon_AssetBundleName = tableInfo.Icon_AssetBundleName;
        // 버프 아이콘
        satausEffectInfo.icon = Convert.ToString(tableInfo.Icon);

        // 0 : 디버프 , 1 : 버프 , 2 : 사용자 인디케이터 , 3 : 게임 인디케이터
        satausEffectInfo.buffType = (MAFIA.StatusEffectBuffType)Enum.ToObject(typeof(MAFIA.StatusEffectBuffType), tableInfo.Type);
        satausEffectInfo.EffectPrefab01 = Convert.ToString(tableInfo.EffectPrefab01);
        satausEffectInfo.EffectPrefab02 = Convert.ToString(tableInfo.EffectPrefab02);
        satausEffectInfo.EffectPrefab03 = Convert.ToString(tableInfo.EffectPrefab03);
        satausEffectInfo.statusEffectBehaviourName = tableInfo.StatusEffectBehaviourName;

        // 스탯 정보
        satausEffectInfo.action.actionFuntionType = (MAFIA.StatusEffectActionFuntionType)Convert.ToInt32(tableInfo.What);
        satausEffectInfo.action.actionValue1 = Convert.ToInt32(tableInfo.Value1);
        satausEffectInfo.action.actionValue2 = Convert.ToSingle(tableInfo.Value2);
        satausEffectInfo.action.actionValue3 = Convert.ToSingle(tableInfo.Value3);
        satausEffectInfo.action.actionValue4 = Convert.ToSingle(tableInfo.Value4);



        // An unknown condition ID gives a default condition object, not null.
        satausEffectInfo.startCondition = CSVManager.Instance.skill_ConditionTable.TosSEConditionInfo(tableInfo.StartConditionID);
        satausEffectInfo.updateCondition = CSVManager.Instance.skill_ConditionTable.TosSEConditionInfo(tableInfo.UpdateConditionID);
        satausEffectInfo.endCondition = CSVManager.Instance.skill_ConditionTable.TosSEConditionInfo(tableInfo.EndConditionID);
        // A next-effect ID of 0 means the chain ends. For example, the comments above show 101
        // moving to 102 and 105 moving to 0.
        satausEffectInfo.nextSEId01 = (int)tableInfo.NextSE1;
        satausEffectInfo.nextSEId02 = (int)tableInfo.NextSE2;
        satausEffectInfo.nextSEId03 = (int)tableInfo.NextSE3;
        satausEffectInfo.nextSEId04 = (int)tableInfo.NextSE4;
        satausEffectInfo.nextSEId05 = (int)tableInfo.NextSE5;
        return satausEffectInfo;
    }

 }
