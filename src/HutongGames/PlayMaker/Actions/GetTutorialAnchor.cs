/*
 * Copies the tutorial anchor object into the bound game-object variable and finishes the action at
 * once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("튜토리얼이 생성되는 Anchor를 가져옵니다.")]

    public class GetTutorialAnchor : FsmStateAction
    {
        [RequiredField]
        public FsmGameObject gameobj;

        public override void OnEnter()
        {
            // With no variable bound, it returns without calling Finish.
            if (null == gameobj)
                return;
            gameobj.Value = TutorialActions.instance.GetAnchor;
            
            Finish();
        }
    }
}
