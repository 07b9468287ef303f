/*
 * Shows aim markers over the enemy's car trunk and shooter head and keeps them over those parts
 * each frame. OnEnter finds the FPS and UI cameras by name and the two part transforms; OnUpdate
 * projects each part into UI space; OnExit hides the markers again.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("엔진과 머리에 특정 AI를 보여줍니다.")]

    public class ShowAimUI : FsmStateAction
    {
        public FsmGameObject EngineAimUI;
        public FsmGameObject headAimUI;

		private Transform engine;
		private Transform head;

		private Camera fpscam;
		private Camera uicam;

		private Vector3 targetScreenPos;
		private Vector3 uiScreenPos;

        public override void OnEnter()
        {
			fpscam = GameObject.Find("FPSCamera").GetComponent<Camera>();
			uicam = GameObject.Find("UICamera").GetComponent<Camera>();
			engine = TutorialActions.instance.GetEnemyPartTransform(MAFIA.UNIT_PART.CAR_TRUNK);
			head = TutorialActions.instance.GetEnemyPartTransform(MAFIA.UNIT_PART.SHOOTER_HEADBONE);
			// A marker is shown only if its part was found and its UI object is set; the same
			// check guards update and exit.
			if (null != engine && null != EngineAimUI && null != EngineAimUI.Value)
				EngineAimUI.Value.SetActive(true);
			if (null != head && null != headAimUI && null != headAimUI.Value)
				headAimUI.Value.SetActive(true);
		}

		public override void OnUpdate()
		{
			if (null == fpscam || null == uicam)
				return;

			if (null != engine && null != EngineAimUI && null != EngineAimUI.Value)
				CalcPosition(engine, EngineAimUI.Value);
			if (null != head && null != headAimUI && null != headAimUI.Value)
				CalcPosition(head, headAimUI.Value);

		}

		public override void OnExit()
		{
			if(null != engine && null != EngineAimUI && null != EngineAimUI.Value)
				EngineAimUI.Value.SetActive(false);
			if(null != head && null != headAimUI && null != headAimUI.Value)
				headAimUI.Value.SetActive(false);

		}

		private void CalcPosition(Transform tn, GameObject ui)
		{
			// Maps the part's world position to FPS-camera screen pixels, then to UI-camera world
			// space, dropping depth by setting z to zero.
			targetScreenPos = fpscam.WorldToScreenPoint(tn.position);
			uiScreenPos = uicam.ScreenToWorldPoint(targetScreenPos);
			ui.transform.position = new Vector3(uiScreenPos.x, uiScreenPos.y, 0);
		}
	}
}
