/*
 * Before the popup opens, finds the most recent story progress for the last saved difficulty and
 * shows the localized name of that progress's chapter.
 */
using System;
using Singleton;

/// <summary>
/// Announces the chapter the story progress has just reached.
/// </summary>
public class StoryUnlockInfoPopup : PopupBase
{
	public UILabel labelChapterName;

	public override void OnOpenEnter(object data, Action callback)
	{
		_UpdateUnlockInfo();

		base.OnOpenEnter(data, callback);
	}

	void _UpdateUnlockInfo()
	{
		MasterData.WASObject_Story progress = null;
		// If there is no progress or no chapter row, the label keeps whatever text it had before.
		if (!Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Singleton<ScenarioManager>.Instance.LastSaveDifficulty))
			return;

		MasterData.MasterStoryChapterInfo chapter = Singleton<ScenarioManager>.Instance.GetChapterInfo(progress.story_difficulty, progress.story_chapter);
		if (chapter == null)
			return;

		labelChapterName.text = Localization.Get(chapter.Name);
	}
}
