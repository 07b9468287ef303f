/*
 * Condition codes for battle missions: the first-condition kinds run from 201 to 204, and each
 * second-condition enum uses 0 to mean all.
 */
using UnityEngine;

public class DefsBattleMission
{
	public enum BattleMissionCondition1
	{
		GunCompany = 201,
		GunCategory,
		GunID,
		SkillID,
	}
	
	public enum BattleMissionCondition2_GunCategory
	{
		All = 0,
		Pistol,
		Shotgun,
		Rifle,
		Machine,
	}

	public enum BattleMissionCondition2_GunCompany
	{
		AllCompany = 0,
		BAC,
		NE,
		CC,
		SA,
	}

	public enum BattleMissionCondition2_GunID
	{
		All = 0,
	}

	public enum BattleMissionCondition2_SkillID
	{
		All = 0,
	}
}
