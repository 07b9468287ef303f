/*
 * Fires TRUE when the local user level equals level exactly and FALSE otherwise, and sends nothing
 * if the chosen event is unset.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("유저의 레벨이 같을경우 TRUE 아닐경우 FALSE 이벤트")]
    public class CheckUserLevel : FsmStateAction
    {
        public FsmInt level;

        public FsmEvent TRUE;
        public FsmEvent FALSE;

        public override void OnEnter()
        {
            var resultEvent = level.Value == LocalUserData.Instance.user_level ? TRUE : FALSE;

            if (resultEvent != null)
                Fsm.Event(resultEvent);
        }
    }
}
