/// <summary>
/// Queued notifications are shown in ascending order of this value.
/// </summary>
public enum NotificationPopupType
{
	Info = 0,
	BuyPvpSlot,
	Reward,
	LevelUp,
	LeagueStart,
	Products,
}
