/*
 * Polls on each update and sends Finished while the named popup is shown; the check repeats every
 * frame until the state changes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 팝업이 열려있는지 확인합니다.")]

    public class IsOpenedPopup : FsmStateAction
    {
		public FsmString popupName;
		public FsmEvent Finished;
        public override void OnUpdate()
        {
			if (null == popupName && null != Finished)
			{
				Fsm.Event(Finished);
			}

			if (true == TutorialActions.instance.IsShowedPopup(popupName.Value) && null != Finished)
			{
				Fsm.Event(Finished);
			}
		}
	}
}
