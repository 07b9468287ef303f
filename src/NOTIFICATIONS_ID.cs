/// <summary>
/// Local push kinds; the value is the TypeID of the local push message table.
/// </summary>
public enum NOTIFICATIONS_ID
{
	NEW_SEASON,
}
