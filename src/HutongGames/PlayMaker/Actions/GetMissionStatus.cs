/*
 * Sends WORKING, DONE or NONE on entry, based on the local user's job list; the first job that is
 * started or ended decides the event.
 */
using UnityEngine;
using MAFIA.Job;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 미션에 대한 상태를 확인합니다.")]

    public class GetMissionStatus : FsmStateAction
    {
        public FsmEvent NONE;
        public FsmEvent WORKING;
        public FsmEvent DONE;

        public override void OnEnter()
        {
            for(int i = 0; i < Singleton<LocalUserData>.Instance.job.Length; ++i)
            {
                WASJobStatus job_status = (WASJobStatus)Singleton<LocalUserData>.Instance.job[i].job_status;
                // Statuses other than start and end are skipped; if no job matches, or the array
                // is empty, the loop ends and NONE is sent.
                switch(job_status)
                {
                    case WASJobStatus.JOB_STATUS_START:
                        Fsm.Event(WORKING);
                        return;
                    case WASJobStatus.JOB_STATUS_END:
                        Fsm.Event(DONE);
                        return;
                }
            }
            
            Fsm.Event(NONE);
        }
    }
}
