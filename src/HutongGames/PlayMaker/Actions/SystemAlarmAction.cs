/*
 * On entering its FSM state, closes the system alarm popup and restarts alarm polling when alarms
 * are queued.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class SystemAlarmAction : FsmStateAction
    {
        public SystemAlarmAction()
        {

        }

        public override void OnEnter()
        {
            Singleton.Singleton<global::SystemAlarmManager>.Instance.ResetAlarmSchedule();
        }
    }
}
