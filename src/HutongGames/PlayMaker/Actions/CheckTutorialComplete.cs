/*
 * Asks the tutorial manager for the state of tutorial id and fires Complete only when it is CLEAR;
 * every other state fires NotComplete.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정위치에 포커싱UI를 생성위치하여 줍니다.")]
    public class CheckTutorialComplete : FsmStateAction
    {
        public TutorialID id;

        public FsmEvent Complete;
        public FsmEvent NotComplete;

        public override void OnEnter()
        {
            TutorialState state = TutorialManager.Instance.GetState(id);

            if (state == TutorialState.CLEAR)
            {
                Fsm.Event(Complete);
            }
            else
            {
                Fsm.Event(NotComplete);
            }
        }
    }
}
