/*
 * Groups a chapter's story spots into numbered episodes for display. EpisodeList walks episode
 * numbers upward from 1 and hands each episode's spots to a new EpisodeInfo. It also exposes
 * chapter-level fields read from the chapter record. EpisodeInfo drops tutorial spots, looks up
 * episode metadata from its first remaining spot, and computes star totals and cleared stars by
 * comparing spot numbers with saved progress for the chapter's difficulty.
 */
using System.Collections.Generic;
using Singleton;

public class EpisodeInfo
{
    MasterData.MasterStoryEpisodeInfo _EpisodeInfo = null;
    List<MasterData.MasterStorySpotInfo> _SpotList = null;
    MasterData.MasterStoryChapterInfo _ChapterInfo = null;
    int _StarCount = 0;

    public EpisodeInfo(MasterData.MasterStoryChapterInfo chapterInfo, List<MasterData.MasterStorySpotInfo> spotlist)
    {
        // Tutorial spots are removed first, so spot counts, stars and the first-spot lookups below
        // all ignore them.
        _SpotList = spotlist.FindAll((SpotList) => !SpotList.IsTutorialSpot());
        _ChapterInfo = chapterInfo;
        // Needs at least one non-tutorial spot: an empty filtered list makes the [0] index throw
        // ArgumentOutOfRangeException.
        _EpisodeInfo = Singleton<ScenarioManager>.Instance.GetEpisodeInfo(_SpotList[0].GroupID, _SpotList[0].Episode);
    }

    public List<MasterData.MasterStorySpotInfo> SpotList { get { return _SpotList; } }
    public uint LevelRequired
    {
        get
        {
            if (_SpotList == null || _SpotList.Count == 0)
                return 0;
            return _SpotList[0].LevelRequired;
        }
    }
    public uint Difficulty { get { return _ChapterInfo.Difficulty; } }
    public uint Chapter { get { return _ChapterInfo.Chapter; } }
    public uint Episode { get { return _EpisodeInfo.Episode; } }
    public string CoverTextureName { get { return _EpisodeInfo.CoverTextureName; } }
    public string Name { get { return _EpisodeInfo.Name; } }
    public string Desc { get { return _EpisodeInfo.Desc; } }
    public int MaxStarCount
    {
        get
        {
            if (_StarCount == 0)
            {
                // Zero doubles as "not yet computed", so an episode with no star spots rescans the
                // list on every read. This counts spots that carry a star, not the RewardStar
                // amounts.
                _StarCount = SpotList.FindAll(obj => obj.RewardStar != 0).Count;
            }

            return _StarCount;
        }
    }
    public int ClearStarCount
    {
        get
        {
            MasterData.WASObject_Story progress = null;

            Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress,Difficulty);
            
            // Progress past this chapter means every star spot is cleared. In the same chapter,
            // only spots numbered strictly below story_spot count, e.g. story_spot 5 with star
            // spots 2 and 5 gives 1.
            if (progress.story_chapter > Chapter)
                return MaxStarCount;
            else if (progress.story_chapter == Chapter)
                return SpotList.FindAll(obj => obj.RewardStar > 0 && progress.story_spot > obj.Spot).Count;
            return 0;
        }
    }

    public bool HasUnlockAreaSpot
    {
        get
        {
            // Only difficulties 0 and 1 can hold an unlock, and both chapter and episode must
            // equal one job entry's unlock values.
            if (_ChapterInfo.Difficulty > 1) return false;
            var count = Singleton<LocalUserData>.Instance.job.Length;
            for(int i = 0; i < count; i ++)
            {
                if(_ChapterInfo.Chapter == Singleton<LocalUserData>.Instance.job[i].job_unlock_chapter 
                    && Episode == Singleton<LocalUserData>.Instance.job[i].job_unlock_episode)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

public class EpisodeList
{
    List<EpisodeInfo> _EpisodeList;
    MasterData.MasterStoryChapterInfo _SelectedChapter = null;


    public EpisodeList(MasterData.MasterStoryChapterInfo chapterinfo, List<MasterData.MasterStorySpotInfo> sceneListByChapter)
    {
        _SelectedChapter = chapterinfo;
        _EpisodeList = new List<EpisodeInfo>();
        // Episode numbers must run consecutively from 1. The loop stops at the first number with
        // no spots, so spots for episodes 1, 2 and 4 yield only two entries.
        for (uint currentEpisode = 1; true; ++currentEpisode)
        {
            List<MasterData.MasterStorySpotInfo> sceneListByEpisode = sceneListByChapter.FindAll((obj) => obj.Episode == currentEpisode);
            if (sceneListByEpisode == null || sceneListByEpisode.Count == 0)
                break;

            if (sceneListByEpisode != null || sceneListByEpisode.Count > 0)
                _EpisodeList.Add(new EpisodeInfo(chapterinfo, sceneListByEpisode));
        }
    }

    public List<EpisodeInfo> EpisodeInfoList
    {
        get
        {
            return _EpisodeList;
        }
    }

    public uint SelectedChapter
    {
        get
        {
            return _SelectedChapter.Chapter;
        }
    }
    public uint SelectedDifficulty
    {
        get
        {
            return _SelectedChapter.Difficulty;
        }
    }
    public string ChapterTextureName
    {
        get
        {
            return _SelectedChapter.CoverPrefab;
        }
    }
    public string ChapterName
    {
        get
        {
            return _SelectedChapter.Name;
        }
    }

}
