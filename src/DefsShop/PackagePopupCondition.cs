/*
 * Package popup trigger kinds; None is 0, and GameEnter through CheckGun are 1 to 7.
 */
namespace DefsShop
{
	public enum PackagePopupCondition
	{
		None = 0,
		GameEnter,
		TutorialEnd,
		LeaguePromote,
		TotalWin,
		WinStreak,
		LoseStreak,
		CheckGun,
	}
}
