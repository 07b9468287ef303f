/*
 * Quest mission kinds, valued 0 to 4 in declaration order.
 */
namespace DefsQuest
{
	public enum MissionType
	{
		PLAY_SPONSOR2,
		PLAY_PVP2,
		WIN_PVP,
		PLAY_PVP_MY_HIGHEST_LEAGUE,
		WIN_PVP_MY_HIGHEST_LEAGUE,
	}
}
