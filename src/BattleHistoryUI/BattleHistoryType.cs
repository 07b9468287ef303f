namespace BattleHistoryUI
{
	/// <summary>
	/// The members take 0, 1 and 2 in order, so inserting one renumbers every member after it.
	/// </summary>
	public enum BattleHistoryType
	{
		Damage_ShooterGun1,
		Damage_ShooterGun2,
		Damage_Skill,
	}
}
