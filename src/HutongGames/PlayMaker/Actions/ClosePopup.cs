/*
 * Closes the popup named popupName and fires Finished once the tutorial actions no longer report
 * it as shown; if it was shown on entry, each fixed update checks again.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("팝업 이름에 해당하는 팝업을 강제로 닫아줍니다.")]
    public class ClosePopup : FsmStateAction
    {
        [RequiredField]
        public FsmString popupName;
        public FsmEvent Finished;

        /// <summary>
        /// Latches to true once the popup is seen hidden, so Finished is sent one time only.
        /// </summary>
        bool isClosed = false;

        public override void OnEnter()
        {
            // If the popup is already hidden on entry, Finished is sent right away.
            isClosed = !TutorialActions.instance.IsShowedPopup(popupName.Value);

            if (popupName != null)
                PopupManager.Close(popupName.Value);

            if (isClosed == true && Finished != null)
                Fsm.Event(Finished);

        }

        public override void OnFixedUpdate()
        {
            if (isClosed == true)
                return;

            isClosed = !TutorialActions.instance.IsShowedPopup(popupName.Value);
            if (isClosed == true)
            {
                if (Finished != null)
                    Fsm.Event(Finished);
            }

        }
    }
}
