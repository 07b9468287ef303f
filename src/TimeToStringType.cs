/// <summary>
/// Has one member, DayHourMin, which is also its default zero value.
/// </summary>
public enum TimeToStringType
{
	DayHourMin,
}
