/*
 * Extension methods that turn saved story progress into an episode status for a spot, an episode
 * or a selected play, plus content-guide checks and reward icon and name lookups. Status checks
 * compare the chapter first, then the spot or episode: before the recorded position gives
 * REWARDED, after it gives a lock, and equal gives PLAYING. Two of them also gate chapters above
 * difficulty 1 on the previous difficulty's progress. Guide checks depend on whether
 * TutorialManager is active and dispatch on type strings in CheckCondition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 마스터 데이터에서 상태체크쪽을 따로 분리해뒀다.
public static class MasterDataExtension
{
    static Dictionary<string, int> InvaildMap = null;
    /// <summary>
    /// Only the episode-step and level locks count; LOCk_BY_CHAPTER and every other status return
    /// false.
    /// </summary>
    public static bool IsLocked(this MasterData.MasterStorySpotInfo Info)
    {
        DefsScenario.EpisodeStatus eStatus = Info.GetStatus();

        return (
            eStatus == DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP ||
            eStatus == DefsScenario.EpisodeStatus.LOCK_BY_LEVEL
        );
    }

    //스팟의 아이디(Difficulty/Chapter)로만
    public static DefsScenario.EpisodeStatus GetStatus(this MasterData.MasterStorySpotInfo Info)
    {
        // Difficulty and chapter come from the chapter entry for the spot's GroupID.
        MasterData.MasterStoryChapterInfo chapterInfo = MasterTable.Instance.GetMasterChapterInfo(Info.GroupID);
        return Info.GetStatus(chapterInfo.Difficulty, chapterInfo.Chapter);
    }
    
    
    //지금까지의 진행도와 스팟과 대비해서 상태값을 가져옴
    public static DefsScenario.EpisodeStatus GetStatus(this MasterData.MasterStorySpotInfo Info, uint Difficulty, uint Chapter)
    {
        MasterData.WASObject_Story storyinfo = null;
        // storyinfo holds the latest recorded progress at this difficulty.
        Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out storyinfo, Difficulty);

        //이전 난이도에서 해당 챕터까지 진행하지 못했다면 잠금
        if (1 < Difficulty)
        {
            MasterData.WASObject_Story prevStoryinfo = null;
            Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out prevStoryinfo, Difficulty - 1);
            // Strictly greater: at difficulty 2, chapter 3 is locked only while the previous
            // difficulty's progress is below chapter 3.
            if (Chapter > prevStoryinfo.story_chapter)
            {
                return DefsScenario.EpisodeStatus.LOCk_BY_CHAPTER;
            }
        }
        
        // Example with progress chapter 2, spot 5: chapter 1 spot 9 gives REWARDED, chapter 2 spot
        // 5 gives PLAYING, and chapter 2 spot 6 or chapter 3 gives LOCK_BY_EPISODE_STEP.
        if (storyinfo.story_chapter > Chapter)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }
        else if(Chapter > storyinfo.story_chapter)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }

        // This overload has no level check, so it never returns LOCK_BY_LEVEL.
        if (Info.Spot > storyinfo.story_spot)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }
        else if(Info.Spot < storyinfo.story_spot)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }

        return DefsScenario.EpisodeStatus.PLAYING;
    }

    //지금까지의 진행도와 에피소드 번호 대비해서 상태값을 가져옴
    public static DefsScenario.EpisodeStatus GetStatus(this EpisodeInfo Info)
    {
        MasterData.WASObject_Story storyinfo = null;
        Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out storyinfo, Info.Difficulty);
        // The spot at the recorded progress supplies the episode number that Info.Episode is
        // compared against.
        MasterData.MasterStorySpotInfo spotInfo = Singleton.Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(storyinfo.story_difficulty, storyinfo.story_chapter, storyinfo.story_spot);

        //이전 난이도에서 해당 챕터를 넘어서 진행하지 못했다면 잠금
        if (1 < Info.Difficulty)
        {
            MasterData.WASObject_Story prevStoryinfo = null;
            Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out prevStoryinfo, Info.Difficulty - 1);
            // Greater than or equal: at difficulty 2, chapter 3 needs the previous difficulty's
            // progress to be at chapter 4 or beyond, one step stricter than the spot overload.
            if (Info.Chapter >= prevStoryinfo.story_chapter)
            {
                return DefsScenario.EpisodeStatus.LOCk_BY_CHAPTER;
            }
        }

        if (Info.Chapter < storyinfo.story_chapter)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }
        else if (Info.Chapter > storyinfo.story_chapter)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }

        // Episodes are compared only when the chapter matches the progress chapter.
        if (Info.Episode < spotInfo.Episode)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }
        else if (Info.Episode > spotInfo.Episode)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }

        // The required level is checked only for the current episode; earlier and later episodes
        // have already returned.
        if (Info.LevelRequired > Singleton.Singleton<LocalUserData>.Instance.user_level)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_LEVEL;
        }

        return DefsScenario.EpisodeStatus.PLAYING;
    }

    //스팟을 선택해서 들어간 다음
    public static DefsScenario.EpisodeStatus GetStatus(this StoryPlayInfo Info)
    {
        // Compares against the Progress stored in Info, with no lookup and no difficulty gating.
        if (Info.SelectedChapter.Chapter < Info.Progress.story_chapter)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }
        else if (Info.SelectedChapter.Chapter > Info.Progress.story_chapter)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }

        if (Info.SelectedSpot.Spot < Info.Progress.story_spot)
        {
            return DefsScenario.EpisodeStatus.REWARDED;
        }
        else if (Info.SelectedSpot.Spot > Info.Progress.story_spot)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP;
        }

        MasterData.MasterStorySpotInfo spotInfo = Singleton.Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(Info.SelectedChapter.Difficulty, Info.SelectedChapter.Chapter, Info.SelectedSpot.Spot);
        // A spot with no master entry is treated as playable, with no level check.
        if(spotInfo == null)
        {
            return DefsScenario.EpisodeStatus.PLAYING;
        }
                
        if (spotInfo.LevelRequired > Singleton.Singleton<LocalUserData>.Instance.user_level)
        {
            return DefsScenario.EpisodeStatus.LOCK_BY_LEVEL;
        }

        return DefsScenario.EpisodeStatus.PLAYING;
    }
    /// <summary>
    /// Complete means the selected chapter is behind the progress, or the chapter matches and the
    /// selected spot is behind; the current spot itself is not complete.
    /// </summary>
    public static bool IsEpisodeComplete(this StoryPlayInfo Info)
    {
        if (Info.SelectedChapter.Chapter < Info.Progress.story_chapter)
        {
            return true;
        }
        else if (Info.SelectedChapter.Chapter > Info.Progress.story_chapter)
        {
            return false;
        }

        return (Info.SelectedSpot.Spot < Info.Progress.story_spot);
    }

    public static bool IsAlreadyStepCompleted(this StoryPlayInfo Info, uint play_step)
    {
        if (Info.IsEpisodeComplete()) return true;
        // Inside the current spot, only steps below the recorded step count as done: with
        // story_step 3, step 2 returns true and step 3 returns false.
        return (play_step < Info.Progress.story_step);
    }

    #region assertion
    /// <summary>
    /// 스페셜 리워드가 있는가?
    /// </summary>
    public static bool IsAvailableSpecialReward(this MasterData.MasterStorySpotInfo Info)
    {
        // RewardAmount is compared as greater than zero, so any nonzero amount counts.
        return (0 < Info.RewardAmount);
    }

    public static bool IsContainDialogue(this MasterData.MasterStoryStepInfo Info)
    {
        return (0 < Info.StoryDialogueID);
    }

    public static List<MasterData.MasterStoryCutSceneInfo> FindCutSceneInfos(this MasterData.MasterStorySpotInfo Info)
    {
        // StepIDs is a slash-separated list of numeric step ids; "101/102//103" yields three ids
        // because empty entries are dropped, and a non-numeric entry makes uint.Parse throw.
        string[] splitWords = { "/" };
        MasterData.MasterStoryStepInfo stepInfo = null;
        List<MasterData.MasterStoryCutSceneInfo> cutScenes = new List<MasterData.MasterStoryCutSceneInfo>();

        string[] stepInfos = Info.StepIDs.Split(splitWords, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < stepInfos.Length; i++)
        {
            stepInfo = MasterTable.Instance.GetMasterStoryStepInfo(uint.Parse(stepInfos[i]));
            // Each step id must resolve to a step entry; only the cutscene lookup is null-checked,
            // and a missing cutscene is skipped.
            if (stepInfo.StepType == DefsScenario.StepType.CutScene)
            {
                MasterData.MasterStoryCutSceneInfo temp = MasterTable.Instance.GetMasterStoryCutSceneInfo(stepInfo.CutSceneID);

                if(temp != null)
                {
                    cutScenes.Add(temp);
                }
            }
        }

        return cutScenes;
    }

    public static bool IsContainStep(this MasterData.MasterStorySpotInfo Info, DefsScenario.StepType type)
    {
        string[] splitWords = { "/" };
        MasterData.MasterStoryStepInfo stepInfo = null;

        string[] stepInfos = Info.StepIDs.Split(splitWords, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < stepInfos.Length; i++)
        {
            stepInfo = MasterTable.Instance.GetMasterStoryStepInfo(uint.Parse(stepInfos[i]));
            // Stops at the first step of the requested type.
            if (stepInfo.StepType == type)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region MasterTable Utility
    public static string GetRewardSpriteName(uint RewardType1, uint RewardType2, uint RewardAmount, bool grayColor = false)
    {
        // A zero amount gives an empty name, so no icon is shown.
        if (0 >= RewardAmount) return string.Empty;

        string SpriteName = string.Empty;
        // Types 1–3 are currency icons with gray variants; types 4 and 5 pick by subtype and
        // ignore grayColor. Any other pair leaves the name empty.
        switch (RewardType1)
        {
            case 1:
                SpriteName = grayColor ? "BlackMoney_Ico_Gray" : "BlackMoney_Ico";
                break;
            case 2:
                SpriteName = grayColor ? "Money_Ico_Gray" : "Money_Ico";
                break;
            case 3:
                SpriteName = grayColor ? "Cash_Ico_Gray" : "Cash_Ico";
                break;
            case 4:
                switch (RewardType2)
                {
                    case 1:
                        SpriteName = "BINGO_Present_00";
                        break;
                    case 2:
                        SpriteName = "BINGO_Present_02";
                        break;
                    case 3:
                        SpriteName = "BINGO_Present_01";
                        break;
                }
                break;
            case 5:
                switch (RewardType2)
                {
                    case 1:
                        SpriteName = "BINGO_Present_06";
                        break;
                    case 2:
                        SpriteName = "BINGO_Present_07";
                        break;
                    case 3:
                        SpriteName = "BINGO_Present_08";
                        break;
                }
                break;
        }
        return SpriteName;
    }

    public static string GetRewardName(uint RewardType1, uint RewardType2, uint RewardAmount = 0)
    {
        string RewardName = string.Empty;

        switch (RewardType1)
        {
            case 1:
                RewardName = Localization.Get("DM");
                break;
            case 2:
                RewardName = Localization.Get("Gold");
                break;
            case 3:
                RewardName = Localization.Get("Gem");
                break;
            case 4:
                switch (RewardType2)
                {
                    case 1:
                        // The ticket names put the reward amount into the localized format string.
                        RewardName = string.Format(Localization.Get("Label_BAC_Ticket_Reward"), RewardAmount);
                        break;
                    case 2:
                        RewardName = string.Format(Localization.Get("Label_NE_Ticket_Reward"), RewardAmount);
                        break;
                    case 3:
                        RewardName = string.Format(Localization.Get("Label_CC_Ticket_Reward"), RewardAmount);
                        break;
                }
                break;
            case 5:
                switch (RewardType2)
                {
                    case 1:
                        RewardName = Localization.Get("Label_Normal_WildCard");
                        break;
                    case 2:
                        RewardName = Localization.Get("Label_Rare_WildCard");
                        break;
                    case 3:
                        RewardName = Localization.Get("Label_Unique_WildCard");
                        break;
                }
                break;
        }

        return RewardName;
    }
    #endregion

    #region 컨텐츠 가이드
    /// <summary>
    /// With the tutorial inactive or no guide, the guide counts as cleared, while IsGuideAvailable
    /// reports false for the same cases.
    /// </summary>
    public static bool IsClear(this MasterData.MasterContentsGuide guide)
    {
        if (false == Singleton.Singleton<TutorialManager>.Instance.TutorialActive)
        {
            return true;
        }

        if (null == guide)
        {
            return true;
        }

        return CheckCondition(guide.CompleteType, guide.CompleteValue, guide.ID);
    }

    public static bool IsGuideAvailable(this MasterData.MasterContentsGuide guide)
    {
        bool isAvailable = true;

        if (false == Singleton.Singleton<TutorialManager>.Instance.TutorialActive)
        {
            return false;
        }

        if (null == guide)
        {
            return false;
        }

        // While a tutorial plays, a guide completed by a tutorial is available only if its
        // CompleteValue matches the playing tutorial's id.
        if (Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            if ("Tutorial" == guide.CompleteType)
            {
                isAvailable = (uint)Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == guide.CompleteValue;
            }
        }

        // Availability checks ConditionType and Value; clearing in IsClear checks CompleteType and
        // CompleteValue.
        return (isAvailable && CheckCondition(guide.ConditionType, guide.Value, guide.ID));
    }

    /// <summary>
    /// A type string that matches no case, including null, falls through to true; "Invaild" is the
    /// only type that is always false.
    /// </summary>
    static bool CheckCondition(string type, uint value, uint id)
    {
        switch (type)
        {
            case "Invaild":
                return false;
            case "League":
                return Singleton.Singleton<LocalUserData>.Instance.CheckLeagueUnlock(value);
            case "Level":
                return Singleton.Singleton<LocalUserData>.Instance.user_level >= value;
            case "Spot":
                var spotInfo = MasterTable.Instance.GetMasterSpotInfo(value);

                if (null == spotInfo)
                {
                    return false;
                }

                // A spot condition is met only once progress has moved past that spot.
                return spotInfo.GetStatus() == DefsScenario.EpisodeStatus.REWARDED;
            case "Costume":
                // Owned item arrays are compared by length against value, and a null array fails.
                return (null != Singleton.Singleton<LocalUserData>.Instance.costume) && (Singleton.Singleton<LocalUserData>.Instance.costume.Length >= value);
            case "Accessory":
                return  (null != Singleton.Singleton<LocalUserData>.Instance.acc) && (Singleton.Singleton<LocalUserData>.Instance.acc.Length >= value);
            case "Addon":
                return (null != Singleton.Singleton<LocalUserData>.Instance.gun_addon) && (Singleton.Singleton<LocalUserData>.Instance.gun_addon.Length >= value);
            case "Tutorial":
                TutorialState state = Singleton.Singleton<TutorialManager>.Instance.GetState((TutorialID)value);
                return state == TutorialState.CLEAR;
            case "Count":
                // The count is read from prefs under a key built from the guide id; id 12 reads
                // "ContentsGuideCount_12".
                int cnt = MafiaPlayerPrefs.GetInt(string.Format("ContentsGuideCount_{0}", id), 0);
                return cnt >= value;
            default:
                break;
        }

        return true;
    }

    public static bool IsTutorialSpot(this MasterData.MasterStorySpotInfo info)
    {
        if (null == info) return false;

        MasterData.MasterStoryChapterInfo chapterInfo = Singleton.Singleton<ScenarioManager>.Instance.GetChapterInfo(info);

        // Tutorial spots are difficulty 1, chapter 1, episode 1 with a spot number up to 4.
        return chapterInfo.Difficulty == 1
               && chapterInfo.Chapter == 1
               && info.Episode == 1
               && info.Spot <= 4;
    }
    #endregion
}
