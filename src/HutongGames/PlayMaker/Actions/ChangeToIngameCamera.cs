/*
 * On state entry, asks the shared tutorial actions to force the switch from the cinematic camera
 * to the in-game camera.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("카메라를 변경해줍니다.(시네마틱/FPS)")]
    public class ChangeToIngameCamera : FsmStateAction
    {
        public bool isFPSCamera = false;

        public override void OnEnter()
        {
            TutorialActions.instance.ForceChangeCinematicToIngameCamera();
        }
    }
}
