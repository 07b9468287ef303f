/*
 * Changes the game's time scale through the TimeManager. STOP sets a near-zero scale and fires
 * EndEvent at once. SLOW and SLOW_TO_STOP set the scale to SlowSpeedAmount and wait SlowDuration
 * plus StopDuration of real time before firing EndEvent, and SLOW_TO_STOP also sets the scale to 0
 * at that point.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public enum CONTROL_TYPE
    {
        STOP = 0,
        SLOW,
        SLOW_TO_STOP,
    }

    [ActionCategory("Tutorial Extension")]
    [Tooltip("게임의 속도를 조절합니다/정지/느려짐/느려짐후정지 인게임 도중 0으로 세팅하지 말것.")]
    public class GameSpeedControl : FsmStateAction
    {
        public CONTROL_TYPE ControlType;
        public FsmFloat SlowSpeedAmount;
        public FsmFloat SlowDuration;
        public FsmFloat StopDuration;

        public FsmEvent EndEvent;

        float startTime = 0f;
        float timer = 0f;
        float time = 0f;

        public void Reset()
        {
            SlowSpeedAmount = 0;
            SlowDuration = 0;
        }

        public override void OnEnter()
        {
            if (ControlType == CONTROL_TYPE.STOP)
            {
                Singleton<TimeManager>.Instance.SetTimeScale(0.00001f);
                _FinishedEvent();
            }
            else
            {
                //SlowSpeedAmount를 0으로 체크하지 마시오 문제가 생깁니다.
                Singleton<TimeManager>.Instance.SetTimeScale(SlowSpeedAmount.Value);
                time = SlowDuration.Value + StopDuration.Value;
            }

            // Real time since startup is used, so the wait runs whatever the time scale; e.g.
            // durations of 1 and 2 fire after 3 real seconds.
            startTime = FsmTime.RealtimeSinceStartup;
            timer = 0f;
        }

        public override void OnLateUpdate()
        {
            //일시정지일 경우 패스
            if (ControlType == CONTROL_TYPE.STOP || time == 0f)
                return;

            // Reached only in the SLOW modes with a non-zero total time; when the total is 0, no
            // EndEvent fires from here.
            timer = FsmTime.RealtimeSinceStartup - startTime;

            //지정 시간이 넘었을 경우
 	        if(timer >= time)
	        {
                if (ControlType == CONTROL_TYPE.SLOW_TO_STOP)
                {
                    Singleton<TimeManager>.Instance.SetTimeScale(0f);
                }

                _FinishedEvent();
            }
        }

        void _FinishedEvent()
        {
            if (EndEvent != null)
                Fsm.Event(EndEvent);
        }
    }
}
