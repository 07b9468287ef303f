/*
 * A PlayMaker action that asks the camera manager to switch back to the in-game camera, then
 * finishes at once.
 */
using UnityEngine;
using MAFIA;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("Ingame main Camera로 변경합니다.")]
    public class CutSceneAction_ChangeToIngameCamera : FsmStateAction
    {
        void _ChangeCamera()
        {
            Singleton<GameManager>.Instance.cameraManager.CallChangeCameraToIngameCamera();
        }

        public override void OnEnter()
        {
            _ChangeCamera();
            Finish();
        }
    }
}
