/// <summary>
/// Holds the family battle spot type and spot state enums; each has only NONE = 0.
/// </summary>
public class DefsFamilyBattle
{
	public enum FamilyBattleSpotType
	{
		NONE = 0,
	}

	public enum FamilyBattleSpotState
	{
		NONE = 0,
	}
}
