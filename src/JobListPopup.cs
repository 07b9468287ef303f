/*
 * Shows the player's job list with a job level gauge and drives the bingo reward flow around it.
 * Opening the popup registers the back handler, creates the bingo button pool once, builds one
 * grid cell per job in LocalUserData, refreshes the gauge and then checks for unclaimed bingo
 * rewards. Each cell gets EndJobReward as its callback, which rechecks bingo and animates the
 * gauge toward the new experience value. Bingo rewards are claimed one request at a time. Closing
 * each row reward popup runs the check again, so rows are collected in turn before the
 * all-complete reward and the JobBingoPopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MafiaDebug;
using MAFIA;
using MAFIA.Job;
using UnityEngine;

public class JobListPopup : PopupBase
{
    public GameObject bingoPrefab;
    public UISlider jobLevelGauge;
    public GameObject jobLevelUpAnimation;
    public UILabel jobLevelDesc;
    public ObjectSelector jobMaxLevelSelector;
    public GameObject tutorialTouchLock;

    public JobListGrid jobListGrid;
    public UIScrollView scrollView;

    public UIScaleAnimation bingoButton;
    public UIButton jobLevelUpButton;

    public BingoTimer bingoTimer;

    /// <summary>
    /// These subscriptions are paired with the ones removed in OnDisable, so job updates and bingo
    /// timer expiry reach this popup only while it is active.
    /// </summary>
    public void OnEnable()
    {
        RadioStation.OnUpdateJob += _UpdateJobList;
        bingoTimer.OnTimeEnd += _RequestRefreshBingo;
    }

    public void OnDisable()
    {
        RadioStation.OnUpdateJob -= _UpdateJobList;
        bingoTimer.OnTimeEnd -= _RequestRefreshBingo;
    }

    public void OnDestroy()
    {
        // Releases the pool that _LoadResourcePool creates for bingoPrefab.
        Singleton<mfObjectPoolManager>.Instance.ClearPool(bingoPrefab);
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        // Registers OnBackButton under this popup's id as its back-button handler.
        RadioStation.OnPopupBack.Add(new BackButtonData(this.popupBaseData.id, OnBackButton));
        if (tutorialTouchLock != null)
        {
            // The touch lock is shown only while a tutorial is playing.
            tutorialTouchLock.SetActive(Singleton<TutorialManager>.Instance.isPlaying);
        }
            _LoadResourcePool();
            _InitCell();
        _UpdateJobLevel();
        // Runs on every open, so rewards that are already collectable are requested as soon as the
        // list is shown.
        _CheckBingoReward();
        base.OnOpenEnter(data, callback);
    }

    private void _InitCell()
    {
        // One jobCellData per entry of LocalUserData.job, in the same order; each gets the shared
        // bingoButton and EndJobReward as its completion callback.
        List<jobCellData> jobCellDatas = new List<jobCellData>(Singleton<LocalUserData>.Instance.job.Length);
        for (int i = 0, size = Singleton<LocalUserData>.Instance.job.Length; i < size; ++i)
        {
            jobCellDatas.Add(new jobCellData(Singleton<LocalUserData>.Instance.job[i], bingoButton, EndJobReward));
        }
        jobListGrid.InitJobCells(jobCellDatas);
        // Resets the scroll position after the cells are rebuilt.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Called by a job cell after its reward is handled. Bingo is rechecked first, and the gauge
    /// animation starts only when the gauge is below full, since a full gauge already shows the
    /// level-up state.
    /// </summary>
    public void EndJobReward()
    {
        _CheckBingoReward();
        if (1f > jobLevelGauge.value)
        {
            StartCoroutine("_Coroutine_AnimatingJobLevelGauge");
        }
    }

    public override void OnOpenEnd()
    {
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.JobListScene, Localization.Get("Label_JobList")),null);
    }

    public void OnBackButton()
    {
        // Closes JobMemberSelectPopup before switching the zone to Lobby.
        PopupManager.Close<JobMemberSelectPopup>();
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    private void _LoadResourcePool()
    {
        ObjectPoolData objectPoolData = new ObjectPoolData(10, true, 1);
        // The pool is created only once and parented under bingoButton's transform; reopening the
        // popup reuses it until OnDestroy clears it.
        if (false == Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(bingoPrefab))
        {
            Singleton<mfObjectPoolManager>.Instance.CreateUIPool(bingoPrefab, bingoButton.transform, objectPoolData);
        }
    }

    private void _UpdateJobLevel()
    {
        _UpdateJobGaugeValue(Singleton<LocalUserData>.Instance.user_job_level, Singleton<LocalUserData>.Instance.user_job_exp,
            Singleton<LocalUserData>.Instance.user_job_max_exp);
    }

    /// <summary>
    /// Sets the label, the fill and the level-up button from the given values. At job_max_level the
    /// selector switches to index 1, the max label is shown and the level-up button is hidden at
    /// the end.
    /// </summary>
    private void _UpdateJobGaugeValue(uint level, uint exp, uint maxExp)
    {
        if (level == Singleton<GlobalValue>.Instance.job_max_level)
        {
            jobMaxLevelSelector.Select(1);
            jobLevelDesc.text = Localization.Format("Code_Level_Gauage_Max", level);
        }
        else
        {
            jobMaxLevelSelector.Select(0);
            jobLevelDesc.text = string.Format(Localization.Get("Code_Level_Gauage"), level, exp, maxExp);
        }

        // When maxExp is 0 this branch is always taken, because an unsigned exp is never below 0,
        // so the division below never divides by zero. Reaching maxExp fills the gauge, plays the
        // level-up animation and enables the level-up button.
        if (maxExp <= exp)
        {
            jobLevelGauge.value = 1;
            jobLevelUpAnimation.SetActive(true);
            jobLevelUpButton.isEnabled = true;
        }
        else
        {
            // Example: exp 30 and maxExp 120 give a fill of 0.25.
            jobLevelGauge.value = exp / (float) maxExp;
            jobLevelUpAnimation.SetActive(false);
            jobLevelUpButton.isEnabled = false;
        }
        jobLevelUpButton.gameObject.SetActive(!(level == Singleton<GlobalValue>.Instance.job_max_level));
    }

    /// <summary>
    /// Grows the gauge by Time.deltaTime each frame, so a full sweep takes about one second; going
    /// from 0.2 to a target of 0.7 takes about half a second. The last frame can overshoot the
    /// target, so the gauge is set again from the current values when the loop ends.
    /// </summary>
    private IEnumerator _Coroutine_AnimatingJobLevelGauge()
    {
        // Capped at 1, so the loop still ends at a full gauge when exp exceeds maxExp.
        var curJobValue = Mathf.Min(1f, Singleton<LocalUserData>.Instance.user_job_exp/(float) Singleton<LocalUserData>.Instance.user_job_max_exp);
        while (jobLevelGauge.value < curJobValue)
        {
            jobLevelGauge.value += 1*Time.deltaTime;
            yield return null;
        }
        _UpdateJobGaugeValue(Singleton<LocalUserData>.Instance.user_job_level, Singleton<LocalUserData>.Instance.user_job_exp,
            Singleton<LocalUserData>.Instance.user_job_max_exp);
    }

    /// <summary>
    /// Asks the server to raise the job level. On success, JobLevelUpPopup shows the level read
    /// after the response, and closing it refreshes the grid and the gauge.
    /// </summary>
    public void LevelUpJobList()
    {
        WAS_LEVEL_UP_JOB_LEVEL level_up_job_level = new WAS_LEVEL_UP_JOB_LEVEL();
        level_up_job_level.resWasDataSuccessFn += delegate
        {
            PopupManager.Open<JobLevelUpPopup>(Singleton<LocalUserData>.Instance.user_job_level,  onClose: OnCloseJobLevelUpPopup);
        };
        level_up_job_level.Send();
    }

    private void _LevelUpJobList()
    {
        jobListGrid.UpdateJobLevel(Singleton<LocalUserData>.Instance.job);
    }

    /// <summary>
    /// Handler for RadioStation.OnUpdateJob; redraws the grid from the current job array.
    /// </summary>
    public void _UpdateJobList()
    {
        jobListGrid.UpdateJobList(Singleton<LocalUserData>.Instance.job);
    }

    public void OpenJobBingPopup()
    {
        PopupManager.Open<JobBingoPopup>();
    }

    public void OpenTooltipPopup()
    {
        PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK,
                    Localization.Get("Label_Job_Tooltip")));
    }

    public void OnCloseJobLevelUpPopup(PopupBase popup)
    {
        _LevelUpJobList();
        _UpdateJobGaugeValue(Singleton<LocalUserData>.Instance.user_job_level, Singleton<LocalUserData>.Instance.user_job_exp, Singleton<LocalUserData>.Instance.user_job_max_exp);
    }

    /// <summary>
    /// Returns true when a reward request was started. Row rewards come first, and the all-complete
    /// reward is requested only when no row is left to collect.
    /// </summary>
    private bool _CheckBingoReward()
    {
        var bingoRow = BingoBoard.CollectableBingoReward(Singleton<LocalUserData>.Instance.bingo);
        if (null != bingoRow)
        {
            _RequestBingoRowReward(bingoRow);
            return true;
        }
        if (BingoBoard.CheckAllBingo(Singleton<LocalUserData>.Instance.bingo))
        {
            _RequestBingoCompleteReward();
            return true;
        }
        return false;
    }

    private void _RequestBingoRowReward(MasterData.WASObject_BingoRow row)
    {
        // The back button is locked and currency updates are held while the request is pending.
        // Every response path unlocks the button, and the error paths resume currency updates.
        Singleton<CEO>.Instance.lockAndroidBackButton = true;
        RadioStation.SetStopCurrencyUpdate(true);
        WAS_GET_BINGO_ROW_REWARD get_bingo_row_reward = new WAS_GET_BINGO_ROW_REWARD();
        get_bingo_row_reward.reqData.bingo_row_number = row.bingo_row_number;
        get_bingo_row_reward.resWasDataSuccessFn += delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            // Closing the row popup checks again, so several finished rows are claimed one after
            // another. Only when nothing is left does the currency animation play and the bingo
            // popup open.
            PopupManager.Open<BingoRowRewardPopup>(row, onClose: (x) =>
            {
                if (!_CheckBingoReward())
                {
                    RadioStation.DoCurrencyAnimation();
                    PopupManager.Open<JobBingoPopup>();
                }
            });
        };
        get_bingo_row_reward.resWasDataErrorFn += delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            RadioStation.SetStopCurrencyUpdate(false);
        };
        get_bingo_row_reward.resNetErrorFn += delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            RadioStation.SetStopCurrencyUpdate(false);
            // Shows the server message and passes Close as the confirm callback, so this popup
            // closes after the message.
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", get_bingo_row_reward.responseData), Close);
        };
        get_bingo_row_reward.Send();
    }

    private void _RequestBingoCompleteReward()
    {
        Singleton<CEO>.Instance.lockAndroidBackButton = true;
        RadioStation.SetStopCurrencyUpdate(true);
        // Read before sending, so it holds what the bingo field referred to before the response;
        // it is handed to JobBingoPopup after the result popup closes.
        var prevBingos = Singleton<LocalUserData>.Instance.bingo; 
        WAS_GET_BINGO_ALL_COMPLETE_REWARD getBingoAllCompleteReward = new WAS_GET_BINGO_ALL_COMPLETE_REWARD();
        getBingoAllCompleteReward.resWasDataSuccessFn += delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            PopupManager.Open<BingoResultPopup>(onClose: (x) =>
            {
                RadioStation.DoCurrencyAnimation();
                PopupManager.Open<JobBingoPopup>(prevBingos);
            });
        };
        getBingoAllCompleteReward.resWasDataErrorFn += delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            RadioStation.SetStopCurrencyUpdate(false);
        };
        getBingoAllCompleteReward.resNetErrorFn = delegate
        {
            Singleton<CEO>.Instance.lockAndroidBackButton = false;
            RadioStation.SetStopCurrencyUpdate(false);
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", getBingoAllCompleteReward.responseData), Close);
        };
        getBingoAllCompleteReward.Send();
    }

    /// <summary>
    /// Runs when bingoTimer expires. It fetches the bingo board again and broadcasts
    /// RadioStation.UpdateBingo so listeners redraw.
    /// </summary>
    private void _RequestRefreshBingo()
    {
        WAS_GET_BINGO get_bingo = new WAS_GET_BINGO();
        get_bingo.resWasDataSuccessFn += delegate
        {
            RadioStation.UpdateBingo();
        };
        get_bingo.Send(false);
    }
}
