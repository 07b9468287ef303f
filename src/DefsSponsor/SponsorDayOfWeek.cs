namespace DefsSponsor
{
	/// <summary>
	/// Parsed by name from MasterSponsorEvent.DayOfWeek; the value is also the day sprite index.
	/// </summary>
	public enum SponsorDayOfWeek
	{
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday,
		Sunday,
	}
}
