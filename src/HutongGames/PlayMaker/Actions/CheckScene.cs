/*
 * Compares zone with the scene manager's current zone and fires TRUE on a match or FALSE
 * otherwise; unset events are skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("지정한 존이 현재존인지 체크합니다.")]
    public class CheckScene : FsmStateAction
    {
        public GAME_ZONE_TYPE zone;
        public bool CheckAlways = false;

        public FsmEvent TRUE;
        public FsmEvent FALSE;

        public override void OnEnter()
        {
            if (zone == mfSceneManager.Instance.nowZone)
            {
                if (TRUE != null)
                    Fsm.Event(TRUE);
            }
            else
            {
                if (FALSE != null)
                    Fsm.Event(FALSE);
            }
        }

        /// <summary>
        /// With CheckAlways set, the same comparison repeats every frame, so the result keeps being
        /// sent until the FSM leaves the state.
        /// </summary>
        public override void OnUpdate()
        {
            if (CheckAlways == false)
                return;

            if (zone == mfSceneManager.Instance.nowZone)
            {
                if (TRUE != null)
                    Fsm.Event(TRUE);
            }
            else
            {
                if (FALSE != null)
                    Fsm.Event(FALSE);
            }
        }
    }
}
