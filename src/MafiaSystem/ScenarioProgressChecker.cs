/*
 * Defines a serializable chapter and episode pair, and a scenario menu badge. The badge shows a
 * reward marker once the story box cooldown has elapsed for an unlocked chapter. If the cooldown
 * is still running on enable, a one-shot delay rechecks the badge at the earliest due time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

namespace MafiaSystem
{
    [System.Serializable]
    public class ScenarioSaveData
    {
        public uint chapter;
        public uint episode;
    }
}

public class ScenarioProgressChecker : MonoBehaviour
{
    public GameObject objectNew;
    public GameObject objectReward;

    /// <summary>
    /// Earliest story box due time found so far; MinValue means none. The field is only replaced by
    /// an earlier time, so its value carries over between enables.
    /// </summary>
    private DateTime t = DateTime.MinValue;
    public void OnEnable()
    {
        UpdateIcon();
        if(DateTime.Compare(DateTime.MinValue,t) < 0)
        {
            // Waits the gap between that time and the server clock, then refreshes the icons once.
            StartCoroutine(CheckDelay((float)new TimeSpan(t.Ticks - Util.GetServerTime().Ticks).TotalSeconds));
        }
    }

    void UpdateIcon()
    {
        objectNew.SetActive(CheckNew());
        objectReward.SetActive(CheckReward());
    }

    bool CheckNew()
    {
        return false;
    }

    bool CheckReward()
    {
        bool ret = false;

        // With no stars the check ends here and t is left unchanged.
        if (Singleton.Singleton<ScenarioManager>.Instance.StarCount < 1)
        {
            return ret;
        }

        for (int id = 0; id < Singleton.Singleton<ScenarioManager>.Instance.ChapterDictionary.Count; ++id)
        {
            if (ChapterLockCheck((uint)(id + 1))) continue;

            MasterData.WASObject_Story lastPlaceInfo = null;
            Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out lastPlaceInfo, (uint)(id + 1));

            // Due time is the last open time plus the story_box_cooltime_sec global value.
            DateTime tempTime = Singleton.Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(GetTimeDuration());
            if (t == DateTime.MinValue || DateTime.Compare(t,tempTime) > 0)
            {
                t = tempTime;
            }

            if (ret) continue;
            if (DateTime.Compare(Util.GetServerTime(), tempTime) < 0)
            {
           
                ret = false;
            }
            else
            {
                ret = true;
            }
        }

        return ret;
    }

    public bool ChapterLockCheck(uint Difficulty)
    {
        MasterData.WASObject_Story Check;
        if (Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out Check, Difficulty - 1))
        {
            // Locked when the recent play info for the previous difficulty exists and is still on
            // chapter 0 or 1; with no info the chapter is treated as unlocked.
            return Check.story_chapter < 2;
        }
        return false;
    }

    uint GetTimeDuration()
    {
        return Singleton.Singleton<GlobalValue>.Instance.story_box_cooltime_sec;
    }

    IEnumerator CheckDelay(float sec)
    {
        yield return new WaitForSeconds(sec);
        UpdateIcon();
    }
}
