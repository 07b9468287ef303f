namespace DefsAchievementNamespace
{
	/// <summary>
	/// Parsed by name from MasterAchievement.AchievementType.
	/// </summary>
	public enum AchievementType
	{
		Complete_Chapter,
		Get_Addon,
		Get_Car,
		Get_Car_Skin,
		Get_Character,
		Get_Costume,
		Get_Gun,
		Get_Member,
		Join_Family,
		Level_Car,
		Level_Character,
		Level_Company,
		Level_User,
		Reach_League,
	}
}
