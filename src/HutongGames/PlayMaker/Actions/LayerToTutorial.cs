/*
 * Moves UI into the tutorial layer after a half-second delay, keyed by an id. A coroutine started
 * on entry does the work and is stopped on exit; with isAlways on, it reapplies the layer change
 * every frame until then.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 UI를 TutorialLayer로 교체합니다. ID는 UI포커스 액션과 공유합니다. 해제는 RestoreFocusObject로 처리합니다.")]

    public class LayerToTutorial : FsmStateAction
    {
        [RequiredField]
        public FsmInt id;
        [RequiredField]
        public FsmString popupName;
        public FsmString targetSubObjectName;
        [RequiredField]
        public FsmString[] enableUINames;
        public FsmEvent EndEvent;
		public FsmBool isAlways = true;

        private Coroutine _coroutine;

        public override void OnEnter()
        {
			_coroutine = StartCoroutine(ChangeLayer());
		}

		public override void OnExit()
		{
			StopCoroutine(_coroutine);
		}

		private IEnumerator ChangeLayer()
		{
			yield return new WaitForSeconds(0.5f);

			// Left null when no extra UI names are set; otherwise the FsmString values are copied
			// into a plain array once, before any loop.
			string[] uiNames = null;
			if (null != enableUINames && 0 < enableUINames.Length)
			{
				uiNames = new string[enableUINames.Length];

				for (int i = 0; i < enableUINames.Length; ++i)
					uiNames[i] = enableUINames[i].Value;
			}

			TutorialActions.instance.LayerToTutorial(id.Value, popupName.Value, targetSubObjectName.Value, uiNames);
			
			if(isAlways.Value)
			{
				while(true)
				{
					TutorialActions.instance.LayerToTutorial(id.Value, popupName.Value, targetSubObjectName.Value, uiNames);
					yield return null;
				}
			}

			// Reached only when isAlways is false, since the loop above never exits.
			if (null != EndEvent)
			{
				Fsm.Event(EndEvent);
			}
		}
    }
}
