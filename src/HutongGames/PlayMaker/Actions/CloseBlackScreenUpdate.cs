/*
 * Polls every update until a BlackScreenPopup is open, then closes it and fires Finished, or
 * finishes the action when Finished is unset.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("블랙스크린팝업을 닫아줍니다.(제거)")]
    public class CloseBlackScreenUpdate : FsmStateAction
    {
        public FsmEvent Finished;

        public override void OnUpdate()
        {
            if (PopupManager.IsOpendPopup<BlackScreenPopup>() == true)
            {
                PopupManager.Close<BlackScreenPopup>();

                if (Finished != null)
                    Fsm.Event(Finished);
                else
                    Finish();
            }
        }
    }
}
