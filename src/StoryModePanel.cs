/// <summary>
/// Index into StoryModePopup's panels; INVAILD is no panel.
/// </summary>
public enum StoryModePanel
{
	INVAILD = -1,
	CHAPTER = 0,
	EPISODE = 1,
	SPOT = 2,
}
