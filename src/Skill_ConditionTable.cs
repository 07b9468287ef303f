/*
 * Keeps status effect condition rows keyed by ConditionID, from the "Skill_Condition" CSV or the
 * master list, and turns one into an sSEConditionInfo. The status effect table uses it to build
 * the start, update and end conditions of each effect.
 */
using UnityEngine;
using System.Linq;

   /// <summary>
   /// 상태이상 테이블 CSV 
   /// </summary>
public class Skill_ConditionTable : CSVTableBase<uint, MasterData.MasterSkillStatusEffectCondition>
{
   	// Table file name
   	private const string fileName = "Skill_Condition";
   
   	public Skill_ConditionTable() {}
   	
   	public static Skill_ConditionTable CreateTable (bool load)
   	{
           Skill_ConditionTable vtable = new Skill_ConditionTable();
           if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
           return vtable;
   	}
   	
   	protected override void _LoadInfo()
   	{
   		int i=0;
   		// Row 0 is skipped; each later row is read column by column in the order below and added
   		// by ConditionID, with a repeated ID making Add throw.
   		for(int readCnt=1;readCnt<tableHeight;++readCnt)
   		{
   			i=0;
   			MasterData.MasterSkillStatusEffectCondition newInfo = new MasterData.MasterSkillStatusEffectCondition();
   			
   		        ReadNext(ref newInfo.ConditionID,					i++,	readCnt);  
   		        ReadNext(ref newInfo.Desc,	i++,	readCnt);
   		        ReadNext(ref newInfo.Condition,					i++,	readCnt);  
   		        ReadNext(ref newInfo.Value1,					i++,	readCnt);  
   		        ReadNext(ref newInfo.Value2,					i++,	readCnt);  
   		        ReadNext(ref newInfo.Value3,					i++,	readCnt);  
   			
   			tableData.Add(newInfo.ConditionID, newInfo);
   		}
   	}
	
	public override void SetFromMasterTable()
	{
		// A missing master list leaves the current data in place.
		if (null == MasterTable.Instance.master_skill_condition) return;
		tableData.Clear();
        tableData = MasterTable.Instance.master_skill_condition.ToDictionary(v => v.ConditionID, v => v);
	}

    public sSEConditionInfo TosSEConditionInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            // Unlike the other lookups, a missing ID returns a new, unfilled sSEConditionInfo
            // instead of null, so callers always get an object; for ID 0 this happens without
            // logging.
            if (id > 0) Debug.LogError(string.Format("Cant find Skill_ConditionTableID!! : ID:{0}", id));
            return new sSEConditionInfo();
        }

        return TosSEConditionInfo(tableData[id]);
    }

    public static sSEConditionInfo TosSEConditionInfo(MasterData.MasterSkillStatusEffectCondition tableInfo)
    {
        sSEConditionInfo seConditionInfo = new sSEConditionInfo();
        seConditionInfo.SEConditionId = tableInfo.ConditionID;
        // A plain cast, so any stored number is accepted as a function type even with no named
        // member.
        seConditionInfo.conditionFunctionType = (MAFIA.StatusEffectCondtionFuntionType)tableInfo.Condition;
        seConditionInfo.conditionValue1 = tableInfo.Value1;
        seConditionInfo.conditionValue2 = tableInfo.Value2;
        seConditionInfo.conditionValue3 = tableInfo.Value3;

        return seConditionInfo;
    }
 }
