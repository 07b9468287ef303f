/*
 * Releases the loading hold through the tutorial actions, then fires finished if it is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("1-1전투 로딩에 대한 딜레이를 풀어줍니다.")]

    public class LoadingActivate : FsmStateAction
    {
        public FsmEvent finished;

        public override void OnEnter()
        {
            TutorialActions.instance.GameLoadingActivate();

            if (null != finished)
            {
                Fsm.Event(finished);
            }
        }
    }
}
