/*
 * Reads the user's main shooter state from the tutorial actions and fires the matching event, once
 * on entry and again every late update when isAlways is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("플레이어의 현재 상태를 받아옵니다. 앉기/일어난/스킬사용중/앉거나일어나는중")]
    public class CheckPlayerStatus : FsmStateAction
    {
        public FsmEvent CROUCH;
        public FsmEvent STAND;
        public FsmEvent SKILL;
        public FsmEvent BUSY;

        public bool isAlways = false;

        public override void OnEnter()
        {
            Check();
        }

        public override void OnLateUpdate()
        {
            if (isAlways == false)
                return;

            Check();
        }

        void Check()
        {
		    var state = TutorialActions.instance.GetNowUserMainShooterState();
            FsmEvent resultEvent = null;

		    // Crouch, stand and skill each map to their own event, and both transition states map
		    // to BUSY; any other state, or an unset event, sends nothing.
		    if (state == SHOOTER_STATE.CROUCH) resultEvent = CROUCH;			
		    else if (state == SHOOTER_STATE.STAND) resultEvent = STAND;
            else if (state == SHOOTER_STATE.SKILL) resultEvent = SKILL;
		    else if (state == SHOOTER_STATE.CROUCHING ||
                   state == SHOOTER_STATE.STANDING)  resultEvent = BUSY;

            if (resultEvent != null)
                Fsm.Event(resultEvent);
        }
    }
}
