/*
 * Shows the job menu badge on enable: a new-slot alarm when a slot that was locked has become
 * ready, otherwise a count of finished jobs. Slot lock states persist in MafiaPlayerPrefs between
 * visits. Each running job schedules a delayed _CheckJobComplete call at its end time, and
 * OnDisable cancels these calls.
 */
using UnityEngine;
using MafiaSystem;
using System;

public class JobProgressChecker : MonoBehaviour
{
    public UILabel labelJobEndCount;
    public GameObject newJobSlotAlaram;

    void OnEnable()
    {
        labelJobEndCount.gameObject.SetActive(false);
        newJobSlotAlaram.SetActive(false);

        // The unlock alarm wins; when it shows, the finished-job count is never computed and its
        // label stays hidden.
        if (_CheckUnlockJobSlot() == true)
        {
            newJobSlotAlaram.SetActive(true);
        }
        else
        {
            int jobEndCount = _CheckJobCompleteCount();
            if (0 < jobEndCount)
            {
                labelJobEndCount.gameObject.SetActive(true);
                labelJobEndCount.text = jobEndCount.ToString();
            }
        }
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    int _CheckJobCompleteCount()
    {
        // Counts jobs already marked ended, plus started jobs whose end time has passed on the
        // server clock.
        int count = 0;
        for (int i = 0; i < Singleton.Singleton<LocalUserData>.Instance.job.Length; i++)
        {
            if (Singleton.Singleton<LocalUserData>.Instance.job[i].job_status == (uint)MAFIA.Job.WASJobStatus.JOB_STATUS_END)
            {
                count++;
            }
            else if (Singleton.Singleton<LocalUserData>.Instance.job[i].job_status == (uint)MAFIA.Job.WASJobStatus.JOB_STATUS_START)
            {
                DateTime endDateTime = Convert.ToDateTime(Singleton.Singleton<LocalUserData>.Instance.job[i].job_end_datetime);
                TimeSpan remainTimeSpan = Util.GetTimeDiffFromServer(endDateTime);

                if (0 < remainTimeSpan.TotalSeconds)
                {
                    // Each still-running job schedules its own call, rounded up to whole seconds:
                    // 12.3 seconds remaining waits 13.
                    Invoke("_CheckJobComplete", Mathf.Ceil((float)remainTimeSpan.TotalSeconds));
                }
                else
                {
                    count++;
                }
            }
        }
        return count;
    }

    bool _CheckUnlockJobSlot()
    {
        int count = 0;
        for (int i = 0, max = Singleton.Singleton<LocalUserData>.Instance.jobInfos.Length; i < max; i++)
        {
            MasterData.WASObject_JobInfo job = Singleton.Singleton<LocalUserData>.Instance.jobInfos[i];
            // The first time a slot is seen, its current lock status is stored. Later visits count
            // slots stored as locked that now report READY. For example, slot 3 locked on the
            // first visit stores true, and the alarm shows once it reports READY.
            if (MafiaPlayerPrefs.HasKey("jobLockSlot" + job.job_slot_master_id) == true)
            {
                if (job.job_status == (uint)MAFIA.Job.WASJobStatus.JOB_STATUS_READY && MafiaPlayerPrefs.GetBool("jobLockSlot" + job.job_slot_master_id) == true)
                {
                    count++;
                }
            }
            else
            {
                MafiaPlayerPrefs.SetBool("jobLockSlot" + job.job_slot_master_id, (job.job_status == (uint)MAFIA.Job.WASJobStatus.JOB_STATUS_LOCK ? true : false));
            }
        }
        return 0 < count;
    }
}
