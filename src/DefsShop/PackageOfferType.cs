/*
 * Package offer league kinds; None is 0, and LeagueEqual through LeagueRange are 1 to 4.
 */
namespace DefsShop
{
	public enum PackageOfferType
	{
		None = 0,
		LeagueEqual,
		LeagueGreaterEqual,
		LeagueLessEqual,
		LeagueRange,
	}
}
