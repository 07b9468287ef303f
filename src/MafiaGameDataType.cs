/// <summary>
/// Saved game data files named by type; the file name is the value's name.
/// </summary>
public enum MafiaGameDataType
{
	NewAgit,
	Sponsor,
	SponsorLastPlay,
}
