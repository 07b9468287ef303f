/*
 * Shows the story reward box popup: the star total against the sum of all story spot rewards, plus
 * a countdown until the box reopens. OnOpenEnter runs OnUpdateUI, which starts the TimeProgress
 * coroutine while the cooldown is still running. When the cooldown ends, the coroutine calls
 * OnUpdateUI again.
 */
using UnityEngine;
using System.Collections;
using Singleton;

public class RewardBoxPopup : PopupBase
{
    public uint Difficulty;
    public uint HighestDifficulty;

    public UILabel RemainTime;
    public UILabel StarCountTotal;
    public UILabel StarCount;
    public UIProgressBar ProgressBar;

    Coroutine playCoroutine;

    int _MaxStarCount;

    int MaxStarCount
    {
        get
        {
            if (_MaxStarCount == 0)
            {
                // Unlike RewardBoxItem, this sums RewardStar values over every spot in the master
                // table, across all difficulties. The total is cached once it is nonzero.
                for (int i = 0; i < MasterTable.Instance.master_story_spot.Length; i++)
                {
                    _MaxStarCount += MasterTable.Instance.master_story_spot[i].RewardStar > 0 ? (int)MasterTable.Instance.master_story_spot[i].RewardStar : 0;
                }
            }
            return _MaxStarCount;
        }
    }

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);
        OnUpdateUI();
    }

    void OnUpdateUI()
    {
        MasterData.WASObject_Story progress = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, Difficulty);
        var TargetTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(GetTimeDuration(Difficulty));
        if (System.DateTime.Compare(Util.GetServerTime(), TargetTime) < 0)
        {
            StartTimeProgress();
        }

        // The float cast makes this a fractional division. The star count comes from
        // ScenarioManager rather than from saved progress.
        ProgressBar.value = ((float)Singleton<ScenarioManager>.Instance.StarCount/ MaxStarCount);
        StarCountTotal.text = string.Format("{0}/{1}", Singleton<ScenarioManager>.Instance.StarCount, MaxStarCount);
        StarCount.text = Singleton<ScenarioManager>.Instance.StarCount.ToString();
    }

    public bool ChapterLockCheck(uint Difficulty)
    {
        MasterData.WASObject_Story progress = null;
        if (Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress,Difficulty - 1))
        { //상위 난이도 클리어 확인
            return (progress.story_chapter < 2);
        }
        return false;
    }

    void StartTimeProgress()
    {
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

        while (true)
        {
            if (System.DateTime.Compare(Util.GetServerTime(), EndTime) >= 0)
            {
                break;
            }

            tp = EndTime - Util.GetServerTime();
            // Under an hour only minutes show, e.g. 5 minutes as 05m; otherwise 1h 5m shows as 1h
            // 05m.
            RemainTime.text = tp.Hours == 0 ? string.Format("{0:D2}m", tp.Minutes) : string.Format("{0:D1}h {1:D2}m", tp.Hours, tp.Minutes);
            // Waiting the leftover seconds lands the next update near a minute boundary, e.g. 1h
            // 5m 20s waits 20 seconds. With 0 leftover seconds it resumes on the next frame.
            yield return new WaitForSeconds(tp.Seconds);
        }
        yield return null;
        // Called by name, so renaming OnUpdateUI stops the refresh once the cooldown ends.
        Invoke("OnUpdateUI", 0.1f);
    }

    uint GetTimeDuration(uint difficulty)
    {
        return Singleton<GlobalValue>.Instance.story_box_cooltime_sec;
    }
}
