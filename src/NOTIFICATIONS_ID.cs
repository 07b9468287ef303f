/// <summary>
/// Ids of the local push messages the game schedules.
/// </summary>
public enum NOTIFICATIONS_ID
{
	NEW_SEASON,
}
