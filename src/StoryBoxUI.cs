/*
 * Displays the story star reward box: its level, the star progress within the current box tier,
 * and whether it is locked, cooling down or ready to claim. The tier comes from the master row
 * that matches the star count, and the previous row's star threshold marks where this tier's
 * progress starts. During cooldown, a coroutine updates a countdown label and then schedules a
 * redraw. ActionStart feeds a PlayMaker FSM the before and after values for a one-star increase,
 * and ActionDone redraws from the live star count.
 */
using System;
using System.Collections;
using UnityEngine;
using MafiaDebug;
using LitJson;
using HutongGames.PlayMaker;
using Singleton;

public class StoryBoxUI : MonoBehaviour
{
    /// <summary>
    /// Handle of the running countdown coroutine, kept so StartTimeProgress can stop an earlier
    /// countdown before starting another.
    /// </summary>
    Coroutine playCoroutine = null;

    public GameObject NormalUI;
    public GameObject RewardUI;
    public GameObject LockUI;
    public AnimatedAlpha boxAlpha;
    public UILabel StarCount;

    public GameObject WaitUI;

    public GameObject MaxLevelUI;
    public GameObject NormalLevelUI;

    public UILabel RemainTime;
    public UILabel RewardUILevel;
    public UILabel IdleUILevel;
    public UISlider Progress;
    public PlayMakerFSM Fsm;
    public string MaxLevelSpriteName;

    public PrefabGachaBoxMaker boxMaker;
    /// <summary>
    /// Pool ID of the box last drawn, used when opening the box info popup during cooldown.
    /// </summary>
    uint _starBoxPoolID = 1;

    public void UpdateRewardBoxUI(uint star)
    {
        MasterData.MasterStoryBoxInfo boxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(star);
        // The row with the previous ID holds the last star of the prior tier; null means the
        // current box is the first tier.
        MasterData.MasterStoryBoxInfo prevBoxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByID(boxInfo.ID - 1);

        _starBoxPoolID = boxInfo.PoolID;

        DefsBox.StoryBoxObject targetBoxInfo = new DefsBox.StoryBoxObject(null, boxInfo.PoolID);

        // The box model is created only when none is loaded yet, so later tier changes keep the
        // existing model.
        if( boxMaker.Instance.LoadedBox == null )
            boxMaker.Instance.CreateGachaBox(targetBoxInfo);

        // prevStar is the first star count that belongs to this tier. Example: the prior tier ends
        // at 9 and this one at 19, so prevStar is 10 and the tier spans 10 stars.
        uint prevStar = prevBoxInfo == null ? 0 : prevBoxInfo.Star + 1;

        if( MaxLevelUI != null )
            MaxLevelUI.SetActive(Singleton<GlobalValue>.Instance.storyBox_max_level <= boxInfo.PoolID);

        if( NormalLevelUI != null )
            NormalLevelUI.SetActive(!(Singleton<GlobalValue>.Instance.storyBox_max_level == boxInfo.PoolID));

        if( Singleton<GlobalValue>.Instance.storyBox_max_level <= boxInfo.PoolID)
        {
            (Progress.foregroundWidget as UISprite).spriteName = MaxLevelSpriteName;
            Progress.value = 1f;
        }
        else
        {
            // Continuing the example, 14 stars give progress (14 - 10) / (19 - 10 + 1) = 0.4, and
            // the label reads 4/10.
            Progress.value = (float)(star - prevStar) / (boxInfo.Star - prevStar + 1);
        }
        
        StarCount.text = string.Format("{0}/{1}", (int)(star - prevStar), boxInfo.Star - prevStar + 1);
        RewardUILevel.text = boxInfo.PoolID.ToString();
        IdleUILevel.text = boxInfo.PoolID.ToString();
        // The lock state reads the live star count, not the star argument; the two differ when a
        // caller passes an earlier count.
        LockUI.SetActive(Singleton<ScenarioManager>.Instance.StarCount == 0);
        boxAlpha.alpha = Singleton<ScenarioManager>.Instance.StarCount == 0 ? 0.7f : 1f;

        // Three states: no stars hides both panels; cooldown shows the waiting panel with a
        // countdown; otherwise the reward panel shows the box as claimable.
        if (Singleton<ScenarioManager>.Instance.StarCount == 0)
        {
            NormalUI.SetActive(false);
            RewardUI.SetActive(false);
        }
        else if (IsWaitTime())
        {
            NormalUI.SetActive(true);
            RewardUI.SetActive(false);
            WaitUI.SetActive(true);
            boxMaker.Instance.LoadedBox.PlayBoxIdle();
            StartTimeProgress();
        }
        else
        {
            NormalUI.SetActive(false);
            RewardUI.SetActive(true);
            WaitUI.SetActive(false);
            boxMaker.Instance.LoadedBox.PlayBoxIdle();
        }
    }

    /// <summary>
    /// Runs after a star is gained. Start values come from the tier of star - 1 and end values from
    /// the current tier. Example: with tiers ending at 9 and 19, star 20 gives StartValue 9,
    /// EndValue 10 and MaxValue 10, so the bar fills, and StartLevel and EndLevel carry the two
    /// pool IDs.
    /// </summary>
    public void ActionStart()
    {
        MafiaDebug.Debug.LogWarning("BoxUI ActionStart");

        uint star = Singleton<ScenarioManager>.Instance.StarCount;
        MasterData.MasterStoryBoxInfo boxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(star);
        MasterData.MasterStoryBoxInfo oldBoxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(star - 1);
        MasterData.MasterStoryBoxInfo prevBoxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByID(oldBoxInfo.ID - 1);

        uint prevStar = prevBoxInfo == null ? 0 : prevBoxInfo.Star + 1;

        Fsm.SetIntValue("StartLevel", (int)oldBoxInfo.PoolID);
        Fsm.SetIntValue("EndLevel", (int)boxInfo.PoolID);
        Fsm.FsmVariables.FindFsmFloat("StartValue").Value = (float)(star - 1 - prevStar);
        Fsm.FsmVariables.FindFsmFloat("EndValue").Value = (float)(star - prevStar);
        Fsm.FsmVariables.FindFsmFloat("MaxValue").Value = (float)(oldBoxInfo.Star - prevStar + 1);
        StarCount.text = string.Format("{0}/{1}", (int)star - 1 - (int)prevStar, oldBoxInfo.Star - prevStar + 1);

        Fsm.SetGameObjectValue("SliderObject", Progress.gameObject);

        Fsm.SendEvent("BoxActionStart");
    }

    public void ActionDone()
    {
        UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);
    }

    /// <summary>
    /// During cooldown a tap only shows box info; once the box is ready, it requests the reward
    /// from the server and redraws in the response callback.
    /// </summary>
    public void ShowRewardPopup()
    {
        if (Singleton<ScenarioManager>.Instance.StarCount == 0)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Story_Box_Lock"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if (IsWaitTime())
        {
            PopupManager.Open<BoxInfoPopup>(new DefsBox.StoryBoxObject(null, _starBoxPoolID));
        }
        else
        {
            Singleton<ScenarioManager>.Instance.RequestRewardBox(WaitForEpisodeReward);
        }
    }

    /// <summary>
    /// Always reports success without reading the reader; the redraw relies on the scenario
    /// manager's star count.
    /// </summary>
    public WasDataResult WaitForEpisodeReward(JsonReader reader, string result_string)
    {
        UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);

        return WasDataResult.Success;
    }

    void StartTimeProgress()
    {
        EndBoxReward();
        playCoroutine = StartCoroutine(TimeProgress());
    }

    IEnumerator TimeProgress()
    {
        DateTime EndTime = Singleton<ScenarioManager>.Instance.GetRewardBoxEndTimeData();
        TimeSpan tp = EndTime - Util.GetServerTime();
        
        while (IsWaitTime())
        {
            tp = EndTime - Util.GetServerTime();
            string formatString = string.Empty;
            // Above an hour, the label shows hours and minutes. Waiting tp.Seconds lines the next
            // update up with a whole-minute boundary, and at zero seconds it waits a full minute.
            // Example: 1h 5m 30s waits 30 seconds, then 60 seconds at a time.
            if (tp.Hours != 0)
            {
                formatString = Localization.Get("Label_h_min");
                RemainTime.text = string.Format(formatString, tp.Hours, tp.Minutes);

                if (tp.Seconds > 0)
                {
                    yield return new WaitForSeconds(tp.Seconds);
                }
                else
                {
                    yield return new WaitForSeconds(60);
                }
            }
            else if (tp.Minutes != 0)
            {
                formatString = Localization.Get("Label_min");
                RemainTime.text = string.Format(formatString, tp.Minutes);

                if (tp.Seconds > 0)
                {
                    yield return new WaitForSeconds(tp.Seconds);
                }
                else
                {
                    yield return new WaitForSeconds(60);
                }
            }
            else
            {
                // Under a minute, the label counts down every second.
                formatString = Localization.Get("Label_sec");
                RemainTime.text = string.Format(formatString, tp.Seconds);
                yield return new WaitForSeconds(1);
            }
        }

        // Once the cooldown ends, one frame passes and UpdateUI is invoked by name 0.1 seconds
        // later, redrawing the box as claimable. Renaming UpdateUI would break this call.
        yield return null;
        Invoke("UpdateUI", 0.1f);
    }

    void UpdateUI()
    {
        UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);
    }

    void EndBoxReward()
    {
        if (playCoroutine != null)
        {
            StopCoroutine(playCoroutine);
            playCoroutine = null;
        }
    }

    /// <summary>
    /// The cooldown lasts story_box_cooltime_sec seconds after LastOpenDateTime, compared against
    /// server time. The method is static and reads only singleton state.
    /// </summary>
    public static bool IsWaitTime()
    {
        DateTime EndTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds(Singleton<GlobalValue>.Instance.story_box_cooltime_sec);

        return DateTime.Compare(Util.GetServerTime(), EndTime) < 0;
    }
}
