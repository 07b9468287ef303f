/*
 * On entry, removes the focus UI with the given string id through the tutorial actions; a null id
 * reference does nothing.
 */
using HutongGames.PlayMaker;
using MafiaDebug;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 ID의 포커싱UI를 제거합니다.")]
    public class DestroyFocusUI : FsmStateAction
    {
        [RequiredField]
        public FsmString id;

        public override void OnEnter()
        {
            if (id == null)
                return;

            TutorialActions.instance.DestroyFocusSupplyUI(id.Value);
        }
    }
}
