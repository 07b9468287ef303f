/*
 * On entry, closes the popup named BlackScreenPopup through the popup manager by name, then fires
 * Finished if it is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("블랙스크린팝업을 닫아줍니다.(제거)")]
    public class CloseBlackScreenPopup : FsmStateAction
    {
        public FsmEvent Finished;

        public override void OnEnter()
        {
            PopupManager.Close("BlackScreenPopup");
            
            if (Finished != null)
                Fsm.Event(Finished);
        }
    }
}
