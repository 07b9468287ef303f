/*
 * Bundles a story spot with its chapter and a snapshot of saved progress for that chapter's
 * difficulty. The snapshot is taken in the constructor and refreshed only by UpdateProgress.
 */
using UnityEngine;
using Singleton;

public class StoryPlayInfo
{
    MasterData.MasterStoryChapterInfo _chapter;
    MasterData.MasterStorySpotInfo _spot;
    MasterData.WASObject_Story _progress;

    public StoryPlayInfo(MasterData.MasterStorySpotInfo scene)
    {
        _chapter = Singleton<ScenarioManager>.Instance.GetChapterInfo(scene);
        _spot = scene;
        // If GetChapterInfo returns null for the spot, reading _chapter.Difficulty here throws
        // NullReferenceException.
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out _progress, _chapter.Difficulty);
    }

    public bool IsTutorialSpot
    {
        get
        {
            // True for spots numbered 4 or lower in difficulty 1, chapter 1, episode 1.
            return (_chapter.Difficulty == 1 && _chapter.Chapter == 1 && _spot.Episode == 1 && _spot.Spot <= 4);
        }
    }
    public MasterData.MasterStoryChapterInfo SelectedChapter
    {
        get
        {
            return _chapter;
        }
    }

    public MasterData.MasterStorySpotInfo SelectedSpot
    {
        get
        {
            return _spot;
        }
    }

    public MasterData.WASObject_Story Progress
    {
        get
        {
            return _progress;
        }
    }

    public void UpdateProgress()
    {
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out _progress, _chapter.Difficulty);
    }
}
