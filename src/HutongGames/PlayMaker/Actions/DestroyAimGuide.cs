/*
 * Asks the tutorial actions to remove the aim control UI on state entry and finishes the action
 * immediately.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("ControlArrow이름의 UI를 제거합니다.")]
    public class DestroyAimGuide : FsmStateAction
    {
        public override void OnEnter()
        {
            TutorialActions.instance.DestroyAimControlUI();
            Finish();
        }
    }
}
