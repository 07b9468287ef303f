/*
 * Declares a tutorial action with a finished event field and an OnEnter override that performs no
 * steps.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("현재 진행중인 스토리를 강제 완료시켜줍니다.")]
    public class ForcedCompleteStory : FsmStateAction
    {
        public FsmEvent finished;

        public override void OnEnter()
        {
        }
    }
}
