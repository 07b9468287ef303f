/*
 * Moves the tutorial manager to its next tutorial on entry; it sends no event and does not call
 * Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("다음 튜토리얼로 진행합니다. 만약 없다면 테이블기준 진행합니다.")]
    public class NextTutorial : FsmStateAction
    {
        public override void OnEnter()
        {
            Singleton<TutorialManager>.Instance.NextTutorial();
        }
    }
}
