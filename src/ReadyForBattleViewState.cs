/// <summary>
/// Index into the enemy view selector of ReadyForBattlePopup.
/// </summary>
public enum ReadyForBattleViewState
{
	Idle = 0,
	Searching,
	FoundEnemy,
}
