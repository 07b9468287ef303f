/*
 * Settled crouch state. On entering, it caches the shooter data, sends a hide-end packet when the
 * player needs network sync, sets CROUCH and raises SHOOTER_CROUCH with 0. It then pins the
 * transition value at 0 on the animator. On exit it sets toStand to true.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Shooter State")]
    [HutongGames.PlayMaker.TooltipAttribute("Shooter의 Main State의 값을 변경합니다.")]
    public class CrouchShooterFsmAction : FsmStateAction
    {
        public FsmGameObject obj;
        public FsmFloat hideToStandTransition;
        public FsmBool toStand;

        ShooterStateData _data;

        private void _InitStateData()
        {
            if (_data == null)
            {
                _data = obj.Value.GetComponent<ShooterStateCommander>().shooterStateData;
            }
        }
        
        private void _SendPacket_Enter()
        {
            if (Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet(_data.shooter.player))
            {
                // The packet is sent before the state change, and it goes out even when the
                // animator is null and the state is left unchanged.
                Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendHideEnd(_data.shooter);
            }
        }

        private void _SetState()
        {
            // The state change and the SHOOTER_CROUCH event happen together, and only when both
            // the data and the animator exist.
            if (_data != null && _data.animator != null)
            {
                _data.state = SHOOTER_STATE.CROUCH;
                _data.shooter.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.SHOOTER_CROUCH, 0.0f);
            }
        }
        
        private void _CrouchAnimate()
        {
            // Setting Value updates the shared FSM variable itself, so other states see it
            // pinned at 0.
            hideToStandTransition.Value = 0.0f;
            if (_data.animator != null)
            {
                _data.animator.SetStandCrouchValue(hideToStandTransition.Value);
            }
        }

        private void _SetExitStateData()
        {
            // Set on every exit from this state, so a busy move reading this variable next heads
            // toward standing.
            toStand.Value = true;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            _InitStateData();

            _SendPacket_Enter();

            _SetState();

            _CrouchAnimate();
        }

        public override void OnExit()
        {
            base.OnExit();

            _SetExitStateData();
        }
    }
}
