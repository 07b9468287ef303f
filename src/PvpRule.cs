public class PvpRule
{
	/// <summary>
	/// The values ReadyForChallengeUIElement.CheckGameResult returns: 2 for a win, 0 for a loss.
	/// </summary>
	public class GameEndState
	{
		public const int CAR_B_WIN = 0;
		public const int CAR_A_WIN = 2;
	}
}
