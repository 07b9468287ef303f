/*
 * Codes for family screen tabs, join rules, member grades, donation categories and donation
 * availability results.
 */
namespace MAFIA.Family
{
	public enum FamilyTab
	{
		None		= -1,
		Chat		= 0,
		Shop		= 1,
		Rank		= 2,
		Search		= 3,
		/// <summary>
		/// Count follows Search implicitly as 4, the number of real tabs, while None at -1 stays
		/// outside that range.
		/// </summary>
		Count
	}

	public enum FamilyJoinType
	{
		Public		= 1,
		Closed		= 2,
		Limit_Local = 3
	}

	public enum FamilyGrade
	{
		None		= 0,
		Member		= 1,
		Elder		= 2,
		CoLeader	= 3,
		Leader		= 4
	}

	public enum DonationCategory
	{
		None = -1,
		Gun,
		Addon,
		Count
	}

	public enum DonationAvailableType
	{
		None = -1,
		Donationable = 0,
		MyRequest = 1,
		LeastOwned = 2,
		LackOfGunCount = 3,
		AlreadyFullDonated = 4, 
		DailyDonationLimit = 5
	}
}
