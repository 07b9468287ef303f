/*
 * One cell of the chapter grid. From a MasterStoryChapterInfo it decides whether the chapter is
 * locked, then draws the cover, the title, the selection outline, and cleared-spot counters for
 * difficulties 1 and 2. Lock state comes from the recent-play record held by the ScenarioManager
 * singleton and from the local user's level. ChapterLockCheck sets LockType as a side effect, so
 * LockType reflects the cell only after UpdateUI (which calls it) has run.
 */
using UnityEngine;
using MasterData;
using static DefsScenario;
using Singleton;

public class StoryChapterGridCell : GridCellBase
{
    public UILabel title;
    public UITexture textureCover;

    public GameObject lockUI;
    public GameObject outline;

    public UILabel NormalProgress;
    public UILabel HardProgress;

    MasterStoryChapterInfo cellData;


    public uint Chapter
    {
        get { return cellData.Chapter; }
    }

    public uint SelectedChapter
    {
        // Casts the owning grid, so this only works while the cell sits in a StoryChapterGird.
        get { return (grid as StoryChapterGird).selectedChapter; }
    }

    public ChapterLockType LockType { get; private set; }

    protected override void UpdateCellData(object data)
    {
        cellData = data as MasterStoryChapterInfo;
        UpdateUI();
    }

    public bool ChapterLockCheck()
    {
        WASObject_Story recentlyChapterInfo = null;
        // If a record exists for the previous difficulty and its story_chapter is below 2, the
        // chapter counts as locked, and the method returns true without touching LockType.
        if (Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyChapterInfo, cellData.Difficulty - 1u))
        {
            if (recentlyChapterInfo.story_chapter < 2)
            {
                return true;
            }
        }

        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyChapterInfo, cellData.Difficulty);

        // Progress is checked before level: with story_chapter 3, chapter 4 becomes
        // CLEAR_STEP_LOCK even when the level also falls short.
        if (cellData.Chapter > recentlyChapterInfo.story_chapter)
        {
            LockType = ChapterLockType.CLEAR_STEP_LOCK;
        }
        else if (cellData.LevelRequired > Singleton<LocalUserData>.Instance.user_level)
        {
            LockType = ChapterLockType.LEVEL_LOCK;
        }
        else
            LockType = ChapterLockType.UNLOCK;

        // Repeats the two conditions above, so on this path the result is true exactly when
        // LockType is not UNLOCK.
        return cellData.Chapter > recentlyChapterInfo.story_chapter
            || cellData.LevelRequired > Singleton<LocalUserData>.Instance.user_level;
    }

    public override void UpdateUI()
    {
        WASObject_Story recentlyChapterInfo = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyChapterInfo, cellData.Difficulty);
        bool isLock = ChapterLockCheck();

        if(lockUI != null)
        {
            if(isLock)
            {
                // A material is created from the texture's shader when none is assigned, so that
                // _EffectAmount can be set; the value 1 is written only on the locked path.
                if(textureCover.material == null)
                    textureCover.material = new Material(textureCover.shader);
                textureCover.material.SetFloat("_EffectAmount", 1f);
            }
            lockUI.SetActive(isLock);
        }

        if (outline != null)
        {
            outline.SetActive(SelectedChapter == cellData.Chapter);
        }
        textureCover.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(ScenarioManager.StoryTextureAssetBundleName, cellData.CoverPrefab, LoadedAssetType.Bacth);
        title.text = Localization.Get(cellData.Name);
        
        // Covers difficulties 1 and 2 only: difficulty 1 feeds NormalProgress and difficulty 2
        // feeds HardProgress.
        for(uint diff = 1; diff <3; diff++)
        {
            Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyChapterInfo, diff);
            for (int i = 0; i < Singleton<ScenarioManager>.Instance.ChapterDictionary[diff].Count; i++)
            {
                MasterStoryChapterInfo chapter = Singleton<ScenarioManager>.Instance.ChapterDictionary[diff][i];
                if ((int)chapter.Chapter == (int)cellData.Chapter)
                {
                    UILabel targetLabel = diff == 1 ? NormalProgress : HardProgress;
                    
                    int spotCount = Singleton<ScenarioManager>.Instance.SpotDictionary[chapter.GroupID].Count;
                    int recentSpotCount = 0;

                    // Earlier chapters count every spot and later chapters count none. The current
                    // chapter counts the spots before story_spot, so story_spot 5 gives 4.
                    if (chapter.Chapter < recentlyChapterInfo.story_chapter)
                    {
                        recentSpotCount = spotCount;
                    }
                    else if (chapter.Chapter > recentlyChapterInfo.story_chapter)
                    {
                        recentSpotCount = 0;
                    }
                    else
                    {
                        recentSpotCount = (int)recentlyChapterInfo.story_spot - 1;
                    }

                    // Chapter 1 on difficulty 1 drops 4 from both numbers; with 10 spots and
                    // story_spot 7 the label reads 2/6.
                    if (diff == 1 && chapter.Chapter ==1 )
                    {
                        recentSpotCount -= 4;
                        spotCount -= 4;
                    }

                    targetLabel.text = string.Format("{0}/{1}", recentSpotCount, spotCount);

                    break;
                }
            }
        }
    }
}
