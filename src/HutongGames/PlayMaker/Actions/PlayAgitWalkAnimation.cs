/*
 * Plays the character stand's walk animation with the camera at the walk beacon, then sends
 * Finished after a set time. OnEnter finds the stand by name once and saves its local rotation;
 * OnExit puts that rotation back and returns the camera to the default beacon.
 */
using UnityEngine;
using BeaconTool;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("적의 데미지량을 옵션에 따라 비교하여 이벤트를 호출합니다.")]

    public class PlayAgitWalkAnimation : FsmStateAction
    {
		private CharacterStand characterStand;
		private Vector3 characterStandRotateOrigin;

        public FsmFloat time;

        public FsmEvent Finished;

		private float startTime;
		private float timer;

		public override void OnEnter()
		{
			// The lookup runs only on the first entry; later entries reuse the cached stand.
			if (null == characterStand)
			{
				GameObject go = GameObject.Find("MyCharacterStand");
				characterStand = go.GetComponent<CharacterStand>() as CharacterStand;
			}

			if (null == characterStand)
			{
				return;
			}

			characterStandRotateOrigin = characterStand.transform.localEulerAngles;
			Singleton<MafiaCameraManager>.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, Singleton<BeaconPositionManager>.Instance.GetAgitCameraBeacon(BeaconAgitCamera.AgitWalkPos).transform, 0.0f);
			characterStand.PlayWalkAgitAnimation();

			// A zero or negative time finishes at once; otherwise the timer restarts from zero.
			if(time.Value <= 0)
            {
                Fsm.Event(Finished);
            }
            else
            {
                startTime = FsmTime.RealtimeSinceStartup;
                timer = 0.0f;
            }
		}

		public override void OnExit()
		{
			characterStand.transform.localEulerAngles = characterStandRotateOrigin;
			Singleton<MafiaCameraManager>.Instance.CameraMove(MafiaCustomCameraType.AgitCamera, Singleton<BeaconPositionManager>.Instance.GetAgitCameraBeacon(BeaconAgitCamera.DefaultPos).transform, 0.0f);
		}

		public override void OnUpdate()
		{
            // Counts scaled frame time: with time 2, Finished is sent on the first update where
            // the sum reaches 2, and again on each later update until the state leaves.
            timer += Time.deltaTime;

            if(timer >= time.Value)
            {
                if(null != Finished)
                {
                    Fsm.Event(Finished);
                }
            }
		}
    }
}
