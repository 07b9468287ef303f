/*
 * Checks whether a named object inside a popup is active and reports TRUE or FALSE. With
 * CheckAlways off it reports once from OnEnter; with it on, OnUpdate polls each frame and sends
 * TRUE once the object is found active.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 이름의 UI의 상태를 체크합니다.")]

    public class IsActiveUI : FsmStateAction
    {
        [RequiredField]
		public FsmString popupName;
        public FsmString targetSubObjectName;
		[RequiredField]
		public FsmString targetObject;
		public FsmBool CheckAlways;

		public FsmEvent TRUE;
		public FsmEvent FALSE;

		/// <summary>
		/// Latches true in polling mode: once found active, the object is not checked again.
		/// </summary>
		bool isActive = false;

        public override void OnEnter()
        {
			bool result = TutorialActions.instance.IsActiveObject(popupName.Value, targetSubObjectName.Value, targetObject.Value);
			if(!CheckAlways.Value)
				Fsm.Event(result ? TRUE : FALSE);
		}

		public override void OnUpdate()
		{
			if (!CheckAlways.Value)
			{
				Fsm.Event(isActive ? TRUE : FALSE);
				return;
			}

			if (!isActive)
				isActive = TutorialActions.instance.IsActiveObject(popupName.Value, targetSubObjectName.Value, targetObject.Value);

			if (isActive)
				Fsm.Event(isActive ? TRUE : FALSE);
		}
	}
}
