public class Defs_BATTLE_EVENT_SE_INFO
{
	public int playerId;
	public mfStatusEffectBase se = null;
}

public class DefsBattle
{
	/// <summary>
	/// PvP, covering both AI and co-op variants.
	/// </summary>
	public static bool IsPvPBattle(MafiaPacket.BattleType battleType)
	{
		switch(battleType)
		{
		case MafiaPacket.BattleType.PVP_User:
		case MafiaPacket.BattleType.PVP_AI:
		case MafiaPacket.BattleType.PVP_FamilyBattle:
		case MafiaPacket.BattleType.PVP_Friendlybattle:
		case MafiaPacket.BattleType.PVP_AI_Test:
		case MafiaPacket.BattleType.PVP_CoOp:
			return true;
		}

		return false;
	}

	/// <summary>
	/// Story battles include table battles and test modes.
	/// </summary>
	public static bool IsStoryBattle(MafiaPacket.BattleType battleType)
	{
		switch(battleType)
		{
		case MafiaPacket.BattleType.PVE_TableBattle:
		case MafiaPacket.BattleType.PVE_Story:
		case MafiaPacket.BattleType.PVE_Test:
		case MafiaPacket.BattleType.PVE_Local_Test:
			return true;
		}
		
		return false;
	}

	public static bool IsSponsorBattle(MafiaPacket.BattleType battleType)
	{
		if(battleType == MafiaPacket.BattleType.PVE_Sponsor)
			return true;

		return false;
	}

	/// <summary>
	/// The condition column of a status effect condition row, the same column that
	/// MAFIA.StatusEffectCondtionFuntionType reads; 8 is the first value that enum leaves unused.
	/// </summary>
	public enum SkillStatusEffectCondition
	{
		OverStatusEffectCount = 8,
	}
}
