/*
 * Keeps skill charging rows keyed by ID from the "Skill_Charging" CSV or the master list. It
 * converts a row into a cSkillChargingInfo whose condition, activation, target and method fields
 * are enums built from the stored numbers. SkillTable resolves its charging slots through this
 * table.
 */
using UnityEngine;
using System;
using System.Linq;

public class Skill_ChargingTable : CSVTableBase<uint, MasterData.MasterSkillCharging> 
{
    // Table file name
    private const string fileName = "Skill_Charging";

	public Skill_ChargingTable() {}
	
	public static Skill_ChargingTable CreateTable (bool load)
	{
        Skill_ChargingTable vtable = new Skill_ChargingTable();
        if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return vtable;
	}
	
	protected override void _LoadInfo()
	{
		int i=0;
		for(int readCnt=1;readCnt<tableHeight;++readCnt)
		{
			i=0;
			MasterData.MasterSkillCharging newInfo = new MasterData.MasterSkillCharging();
			
            ReadNext(ref newInfo.ID,					i++,	readCnt);  
            ReadNext(ref newInfo.ChargeCondition,			i++,	readCnt);  
            ReadNext(ref newInfo.ChargeActivationCheck,	i++,	readCnt);  
            ReadNext(ref newInfo.ChargeTarget,				i++,	readCnt);  
            ReadNext(ref newInfo.ChargeMethod,				i++,	readCnt);  
            ReadNext(ref newInfo.ChargeValue,				i++,	readCnt);  
			
            // Rows with ID 0 are skipped, so unset lines are not stored, while a repeated nonzero
            // ID still makes Add throw.
            if (newInfo.ID != 0)
            {
                tableData.Add(newInfo.ID, newInfo);
            }

		}
	}

    public override void SetFromMasterTable()
    {
        tableData.Clear();
        tableData = MasterTable.Instance.master_skill_charging.ToDictionary(v => v.ID, v => v);
    }

    public cSkillChargingInfo TocSkillChargingInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            // ID 0 returns null without logging, which is how SkillTable's unused charging slots
            // are dropped without noise.
            if (id > 0) Debug.LogError(string.Format("Cant find SkillTableID!! : ID:{0}", id));
            return null;
        }
        return TocSkillChargingInfo(tableData[id]);
    }

    public static cSkillChargingInfo TocSkillChargingInfo(MasterData.MasterSkillCharging tableInfo)
    {
        cSkillChargingInfo skillInfo = new cSkillChargingInfo();
        skillInfo.skillChargingId = Convert.ToUInt32(tableInfo.ID);
        // Enum.ToObject accepts any number without checking it against the defined members, so an
        // unknown code becomes an unnamed enum value instead of an exception.
        skillInfo.chargeCondition = (MAFIA.SKILL_CHARGE_CONDITION)Enum.ToObject(typeof(MAFIA.SKILL_CHARGE_CONDITION), tableInfo.ChargeCondition);
        skillInfo.activateType = (MAFIA.SKILL_CHARGE_ACTIVATION_TYPE)Enum.ToObject(typeof(MAFIA.SKILL_CHARGE_ACTIVATION_TYPE), tableInfo.ChargeActivationCheck);
        skillInfo.chargeTarget = (MAFIA.SKILL_CHARGE_TARGET)Enum.ToObject(typeof(MAFIA.SKILL_CHARGE_TARGET), tableInfo.ChargeTarget);
        skillInfo.chargeMethod = (MAFIA.SKILL_CHARGE_METHOD)Enum.ToObject(typeof(MAFIA.SKILL_CHARGE_METHOD), tableInfo.ChargeMethod);
        // The stored float is cast to the ObscuredFloat type that the info field holds.
        skillInfo.ChargeValue = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)tableInfo.ChargeValue;
        return skillInfo;
    }
}
