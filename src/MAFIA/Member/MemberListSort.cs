/*
 * Sort orders for member lists; each has an Inverse except GoldPerHour.
 */
namespace MAFIA.Member
{
	public enum MemberListSort
	{
		Rarity			= 0,
		RarityInverse	= 1,
		Level			= 2,
		LevelInverse	= 3,
		GoldPerHour		= 4
	}
}
