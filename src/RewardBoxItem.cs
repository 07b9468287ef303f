/*
 * Drives one difficulty's reward box button: it shows a lock overlay, the player's star progress
 * and a cooldown countdown. OnUpdateUI, reached through Init, first picks the lock state. It then
 * compares server time with ScenarioManager.LastOpenDateTime plus the global box cooldown to
 * choose between the ready and waiting visuals. While waiting, a single TimeProgress coroutine
 * updates the remaining-time label each second and calls Init again when time runs out. OnClick
 * repeats the lock and cooldown checks before requesting the box, and the server callback restarts
 * the countdown.
 */
using UnityEngine;
using System.Collections;
using Singleton;

public class RewardBoxItem : MonoBehaviour
{
    public uint Difficulty;
    public UILabel RemainTime;
    public UILabel StarCount;
    public GameObject LockUI;
    public UIProgressBar ProgressBar;

    public GameObject RewardActivateUI;
    public GameObject RewardDeactivateUI;

    Coroutine playCoroutine;
    int _MaxStarCount;

    int MaxStarCount
    {
        get
        {
            // Cached after the first nonzero result; sums, over every chapter of this difficulty,
            // the number of spots with a nonzero RewardStar.
            if (_MaxStarCount == 0)
            {
                var chaptersByDiffculty = MasterTableClassified.Instance.master_chapter_dic[Difficulty];
                for (int i = 0; i < chaptersByDiffculty.Count; i++)
                {
                    var spotlist = MasterTableClassified.Instance.master_spot_dic[chaptersByDiffculty[i].GroupID];
                    int count = spotlist.FindAll(obj => obj.RewardStar != 0).Count;
                    _MaxStarCount += count;
                    count = 0;
                }
            }
            return _MaxStarCount;
        }
    }

    int CurrentStarCount
    {
        get
        {
            int CurStarCount = 0;
            var chaptersByDiffculty = MasterTableClassified.Instance.master_chapter_dic[Difficulty];
            MasterData.WASObject_Story progress = null;
			// Not cached: progress is re-read on every access, so the two reads in OnUpdateUI each
			// walk all chapters.
			Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty);
            int addStarCount = 0;
            for (int i = 0; i < chaptersByDiffculty.Count; i++)
            {
                addStarCount = 0;
                // Earlier chapters give all their star spots. The saved chapter counts spots up
                // to and including story_spot, unlike EpisodeInfo.ClearStarCount, which
                // excludes it; later chapters give none.
                if(chaptersByDiffculty[i].Chapter < progress.story_chapter)
                {
                    addStarCount = MasterTableClassified.Instance.master_spot_dic[chaptersByDiffculty[i].GroupID].FindAll(obj => obj.RewardStar != 0).Count;
                }
                else if (chaptersByDiffculty[i].Chapter == progress.story_chapter)
                {
                    // Example: story_spot 3 with star spots 1, 3 and 4 adds 2.
                    addStarCount = MasterTableClassified.Instance.master_spot_dic[chaptersByDiffculty[i].GroupID].FindAll(obj => obj.RewardStar > 0 && !(obj.Spot > progress.story_spot)).Count;
                }
                
                CurStarCount += addStarCount;
                addStarCount = 0;
            }
            return CurStarCount;
        }
    }

    public void Init()
    {
        OnUpdateUI();
    }

    void OnUpdateUI()
    {
        var lockState = ChapterLockCheck(Difficulty);
        LockUI.SetActive(lockState);
        ProgressBar.gameObject.SetActive(!lockState);
        if(!lockState)
        {
            MasterData.WASObject_Story progress = null;
            Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty);
            // The box is ready once server time reaches the last open time plus the cooldown
            // seconds.
            var TargetTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(GetTimeDuration(Difficulty));
            if (System.DateTime.Compare(Util.GetServerTime(), TargetTime) < 0)
            {
                StartTimeProgress();
                RewardActivateUI.SetActive(false);
                RewardDeactivateUI.SetActive(true);
            }
            else
            {
                RewardActivateUI.SetActive(true);
                RewardDeactivateUI.SetActive(false);
            }

            // Fraction of star spots cleared across the whole difficulty, e.g. 12 of 40 gives 0.3.
            ProgressBar.value = ((float)CurrentStarCount / (float)MaxStarCount);
            StarCount.text = string.Format("x{0}", CurrentStarCount);
        }
        else
        {
            RewardActivateUI.SetActive(false);
            RewardDeactivateUI.SetActive(false);
        }
    }

    public void OnClick()
    {
        // Runs the same lock and cooldown checks as OnUpdateUI, so clicking a locked or waiting
        // box sends no request.
        if (ChapterLockCheck(Difficulty)) return;
        MasterData.WASObject_Story progress = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty);
        var TargetTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(GetTimeDuration(Difficulty));
        if (System.DateTime.Compare(Util.GetServerTime(), TargetTime) < 0) return;

        Singleton<ScenarioManager>.Instance.RequestRewardBox(WaitForEpisodeReward);
    }

    /// <summary>
    /// The parameter hides the field of the same name. The difficulty stays locked while saved
    /// progress for the difficulty one lower exists and is still at chapter 1 or below. With no
    /// saved record for that difficulty, the box is unlocked.
    /// </summary>
    public bool ChapterLockCheck(uint Difficulty)
    {
        MasterData.WASObject_Story progress = null;
        if (Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty - 1))
        { //상위 난이도 클리어 확인
            return (progress.story_chapter < 2);
        }
        return false;
    }

    public WasDataResult WaitForEpisodeReward(LitJson.JsonReader reader, string result_string)
    {
        // Restarting the countdown right after a successful claim puts the item back into its
        // waiting visuals.
        StartTimeProgress();
        return WasDataResult.Success;
    }

    void StartTimeProgress()
    {
        // Stopping the previous coroutine keeps at most one countdown writing to RemainTime.
        if (playCoroutine != null)
        {
            StopCoroutine(playCoroutine);
            playCoroutine = null;
        }
        playCoroutine = StartCoroutine(TimeProgress());
    }

    IEnumerator TimeProgress()
    {
        MasterData.WASObject_Story progress = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty);
        var EndTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(GetTimeDuration(Difficulty));
        System.TimeSpan tp = EndTime - Util.GetServerTime();
        RewardActivateUI.SetActive(false);
        RewardDeactivateUI.SetActive(true);
        while (true)
        {
            if (System.DateTime.Compare(Util.GetServerTime(), EndTime) >= 0)
            {
                break;
            }

            tp = EndTime - Util.GetServerTime();
            // TimeSpan.Hours leaves out whole days, so 1 day 2 hours remaining shows as 2 hours;
            // 1h 2m 5s shows as 1:02:05.
            RemainTime.text = string.Format("{0:D1}:{1:D2}:{2:D2}남음", tp.Hours, tp.Minutes, tp.Seconds);
            yield return new WaitForSeconds(1);
        }
        yield return null;
        // Invoke finds Init by name, so renaming Init silently stops the refresh after the
        // countdown ends.
        Invoke("Init", 0.1f);
    }

    uint GetTimeDuration(uint difficulty)
    {
        // Returns the global story box cooldown in seconds from GlobalValue.
        return Singleton<GlobalValue>.Instance.story_box_cooltime_sec;
    }
}
