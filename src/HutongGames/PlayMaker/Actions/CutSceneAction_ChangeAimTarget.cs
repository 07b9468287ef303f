/*
 * A PlayMaker action that aims the in-game camera at a point on the winner or the loser. It reads
 * both players from FSM variables, picks one by targetGameType and takes the first transform Util
 * returns for targetPositionType. It switches off the cinematic camera if that is active, sets the
 * aim target and finishes in the same frame.
 */
using UnityEngine;
using MAFIA;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("MainCamera로 사용을 전환 하고, aim 하는 대상을 변경합니다.")]
    public class CutSceneAction_ChangeAimTarget : FsmStateAction
    {
        public BATTLE_END_TYPE targetGameType;
        public BATTLE_EFFECT_POSITION_TYPE targetPositionType;

        public FsmGameObject winnerPlayer;
        public FsmGameObject loserlayer;

        private Player _winnerPlayer;
        private Player _loserPlayer;
        
        private Transform _target;

        void _InitData()
        {
            // Both FSM variables must hold objects, or nothing is resolved; because _target is a
            // field, a value from an earlier entry is then kept.
            if (winnerPlayer == null || loserlayer == null || winnerPlayer.Value == null || loserlayer.Value == null)
            {
                return;
            }

            _winnerPlayer = winnerPlayer.Value.GetComponent<Player>();
            _loserPlayer = loserlayer.Value.GetComponent<Player>();

            // Only WIN picks the winner and only LOSE picks the loser; any other end type leaves
            // targetPlayer null, so no new target is set.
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
                    // Only the first transform in the returned list is used.
                    _target = transList[0];
                }
            }
        }

        void _SetCamera()
        {
            if (_target == null)
            {
                return;
            }

            // The aim call targets the in-game camera, so the cinematic camera is swapped out
            // first if it is active.
            if(Singleton<GameManager>.Instance.cameraManager.GetNowCameraType == InGameCameraManager.CAMERA_TYPE.CINEMA)
            {
                Singleton<GameManager>.Instance.cameraManager.CallChangeCameraToIngameCamera();
            }

            Singleton<GameManager>.Instance.cameraManager.SetAimTarget(_target, false);
        }

        public override void OnEnter()
        {
            _InitData();
            _SetCamera();
            Finish();
        }
    }
}
