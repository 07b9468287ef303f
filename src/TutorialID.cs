/// <summary>
/// Tutorial master ids as the server numbers them; the story battle chain runs BATTLE_01, BATTLE_02,
/// BATTLE_03, ARMORY, BATTLE_04, CHARACTER_CAR. COUNT is the exclusive upper bound.
/// </summary>
public enum TutorialID
{
	INVALID = 0,
	BATTLE_01,
	BATTLE_02,
	BATTLE_03,
	ARMORY,
	BATTLE_04,
	CHARACTER_CAR,
	TALENT,
	ADDON,
	VENDETTAL,
	STORY_REWARD,
	STORY_MODE,
	SPONSOR_LEAGUE_OPEN,
	FAMILY,
	DICTIONARY_MEMBER,
	COSTUME,
	COUNT,
}
