/// <summary>
/// Server tutorial_status values.
/// </summary>
public enum TutorialState
{
	NONE = 0,
	PLAYING = 1,
	CLEAR = 2,
}
