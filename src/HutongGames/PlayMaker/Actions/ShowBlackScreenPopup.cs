/*
 * Opens the black-screen popup with the string id and fires Finished right away, without waiting
 * for the popup to close.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("블랙스크린팝업을 실행하여줍니다.")]

    public class ShowBlackScreenPopup : FsmStateAction
    {
        public FsmString stringid;
        public FsmEvent Finished;

        public override void OnEnter()
        {
            PopupManager.Open<BlackScreenPopup>(stringid.Value);

			if (null != Finished)
			{
				Fsm.Event(Finished);
			}
		}
    }
}
