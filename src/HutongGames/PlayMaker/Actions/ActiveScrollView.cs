/*
 * PlayMaker state action that, on entering its state, hands the popup name, sub-object name and
 * target object name to TutorialActions.ActiveScrollView, then fires finished if set; the event
 * fires whether that call reports success or not.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 대상의 스크롤을 조절합니다.")]
    public class ActiveScrollView : FsmStateAction
    {
        [RequiredField]
        public FsmString popupName;
        [RequiredField]
        public FsmString targetSubObjectName;
        [RequiredField]
        public FsmString targetObject;


        public FsmBool isActive;
        public FsmEvent finished;
        
        public override void OnEnter()
        {
            bool isSucc = TutorialActions.instance.ActiveScrollView(popupName.Value,
                        targetSubObjectName.Value, targetObject.Value);



            if (finished != null)
                Fsm.Event(finished);
        }
    }
}
