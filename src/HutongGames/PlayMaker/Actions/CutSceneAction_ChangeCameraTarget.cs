/*
 * A PlayMaker action that points a chosen camera at the winner or the loser. The target is
 * resolved as in the aim-target action: targetGameType picks the player and the first transform
 * for targetPositionType is used. For CINEMA it follows the target if the cinematic camera is
 * already active, or switches to it. For MAIN it leaves the cinematic camera if needed, then sets
 * the main camera's look-at target. It finishes in the same frame.
 */
using UnityEngine;
using MAFIA;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("CinematicCamera로 변경 하고 대상을 바라보게 합니다.")]
    public class CutSceneAction_ChangeCameraTarget : FsmStateAction
    {
        /// <summary>
        /// Picks which camera handles the target; targetGameType below picks which player is the
        /// target.
        /// </summary>
        public InGameCameraManager.CAMERA_TYPE cameraType;
        
        public BATTLE_END_TYPE targetGameType;
        public BATTLE_EFFECT_POSITION_TYPE targetPositionType;
        
        public FsmGameObject winnerPlayer;
        public FsmGameObject loserlayer;

        private Player _winnerPlayer;
        private Player _loserPlayer;

        private Transform _target;

        void _InitData()
        {
            // Both FSM variables must hold objects, or _target keeps its value from any earlier
            // entry.
            if (winnerPlayer == null || loserlayer == null || winnerPlayer.Value == null || loserlayer.Value == null)
            {
                return;
            }

            _winnerPlayer = winnerPlayer.Value.GetComponent<Player>();
            _loserPlayer = loserlayer.Value.GetComponent<Player>();

            // Only WIN and LOSE pick a player; any other end type leaves the target unresolved.
            Player targetPlayer = null;
            if (targetGameType == BATTLE_END_TYPE.WIN)
            {
                targetPlayer = _winnerPlayer;
            }
            else if (targetGameType == BATTLE_END_TYPE.LOSE)
            {
                targetPlayer = _loserPlayer;
            }
            if (targetPlayer != null)
            {
                var transList = Util.GetTransform(targetPlayer, targetPositionType);
                if (transList != null)
                {
                    _target = transList[0];
                }
            }
        }

        void _SetCamera()
        {
            if(_target == null)
            {
                return;
            }

            // A cameraType other than CINEMA or MAIN does nothing.
            if (cameraType == InGameCameraManager.CAMERA_TYPE.CINEMA)
            {
                // When the cinematic camera is already active it is told to follow the new target
                // instead of being switched to again.
                if(Singleton<GameManager>.Instance.cameraManager.GetNowCameraType == InGameCameraManager.CAMERA_TYPE.CINEMA)
                {
                    Singleton<GameManager>.Instance.cameraManager.FollowCinematicCamera(_target, 1, 8, 0);
                }
                else
                {
                    Singleton<GameManager>.Instance.cameraManager.ChangeCameraToCinematicCamera(_target, 0.5f);
                }
            }
            else if(cameraType == InGameCameraManager.CAMERA_TYPE.MAIN)
            {
                // The main camera can only take a look-at target once the cinematic camera has
                // handed control back, so the switch comes first.
                if (Singleton<GameManager>.Instance.cameraManager.GetNowCameraType == InGameCameraManager.CAMERA_TYPE.CINEMA)
                {
                    Singleton<GameManager>.Instance.cameraManager.CallChangeCameraToIngameCamera();
                    Singleton<GameManager>.Instance.cameraManager.ChangeMainCameraLookAtTarget(_target, false);
                }
                else
                {
                    Singleton<GameManager>.Instance.cameraManager.ChangeMainCameraLookAtTarget(_target, false);
                }
            }
        }
        

        public override void OnEnter()
        {
            _InitData();
            _SetCamera();
            Finish();
        }
    }
}
