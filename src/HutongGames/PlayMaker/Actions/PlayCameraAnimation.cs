/*
 * Plays the chosen cinematic camera animation on the given battle team through the tutorial
 * actions on entry, without sending an event or finishing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 상대에게 시네마틱카메라를 이용하여 연출을 재생하여 줍니다.")]

    public class PlayCameraAnimation : FsmStateAction
    {
		public MAFIA.BATTLE_TEAM target;
		public CinematicCameraController.CameraAinmationType type;

        public override void OnEnter()
        {
			TutorialActions.instance.PlayCameraAnimation(target, type);
        }
    }
}
