/*
 * PlayMaker state action that, on entering its state, tells TutorialActions to show or hide the
 * translucent dim overlay, passing the refresh flag along, then fires Finished when one is
 * assigned.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("검정색의 반투명한 막을 깔아줍니다.")]
    public class ActiveDimmed : FsmStateAction
    {
        [RequiredField]
        public FsmBool active;
        /// <summary>
        /// Defaults to false, so the overlay call passes no refresh unless the state sets it.
        /// </summary>
        public FsmBool refresh = false;
        /// <summary>
        /// 끝나는 것 처럼 보임! 원래는 끝났다는 프로세스이나, 다음 버튼으로 처리함.
        /// </summary>
        public FsmEvent Finished;
        public override void OnEnter()
        {
            TutorialActions.instance.ActiveDimmed(active.Value,refresh.Value);

            if(Finished!=null)
                Fsm.Event(Finished);
        }

    }
}
