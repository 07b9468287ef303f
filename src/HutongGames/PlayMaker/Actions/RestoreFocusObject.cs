/*
 * Resets the focused UI registered under restoreId through the tutorial actions, then fires
 * Finished if it is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("ID에 해당하는 오브젝트의 뎁스를 원상복귀시켜줍니다.")]

    public class RestoreFocusObject : FsmStateAction
    {
        public FsmInt restoreId;
        public FsmEvent Finished;

        public override void OnEnter()
        {
            TutorialActions.instance.ResetFocusUI(restoreId.Value);
            
            if (null != Finished)
            {
                Fsm.Event(Finished);
            }
        }
    }
}
