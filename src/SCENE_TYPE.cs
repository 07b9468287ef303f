/// <summary>
/// Scenes mfSceneManager.ChangeScene can switch to; each case there knows which level and zone
/// belong to it.
/// </summary>
public enum SCENE_TYPE
{
	SCENE_BOOTSTRAP,
	SCENE_TITLE,
	SCENE_LOGIN,
	SCENE_NOTICEBOARD,
	SCENE_AGIT,
	SCENE_BATTLE,
	SCENE_TEST_G,
	SCENE_STORY,
	SCENE_FAMILYBATTLEMAP,
}
