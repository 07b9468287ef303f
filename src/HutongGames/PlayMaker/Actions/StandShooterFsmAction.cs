/*
 * Settled standing state. On entering, it sets STAND, raises SHOOTER_STAND with 1 and pins the
 * transition value at 1 on the animator. It switches the in-game UI to standing with the crosshair
 * on when its conditions hold, then makes the aim rotator follow the aim. On exit it cancels
 * firing and detriggers the selected gun, and switches the UI back to crouch with the crosshair
 * off for a controlled non-driver. It then sets toStand to false and stops aim following.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;
    using Singleton;

    [ActionCategoryAttribute("Shooter State")]
    [HutongGames.PlayMaker.TooltipAttribute("Shooter의 Stand State Action")]
    public class StandShooterFsmAction : FsmStateAction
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

        private void _SetState()
        {
            if (_data != null && _data.animator != null)
            {
                _data.state = SHOOTER_STATE.STAND;

                // Raised only when the state change happens, that is when the data and the
                // animator both exist.
                _data.shooter.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.SHOOTER_STAND, 1.0f);
            }
        }
        
        private void _CrouchAnimate()
        {
            // Setting Value updates the shared FSM variable itself, so other states see it
            // pinned at 1.
            hideToStandTransition.Value = 1.0f;
            if (_data.animator != null)
            {
                _data.animator.SetStandCrouchValue(hideToStandTransition.Value);
            }
        }
        
        /// <summary>
        /// The UI changes only for the controlled target, only when it is not a driver, and only
        /// when the selected gun's state is IDLE; otherwise the UI is left as it is.
        /// </summary>
        private void _SetEnterUI()
        {
            //다른 동작하다 서있으면 ui 변경해줌 하드코딩됨
            if (_data.shooter.player.playerInfo.playerData.controlledTarget &&
                 _data.shooter.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE &&
                _data.shooter.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
            {
                Singleton.Singleton<GameManager>.Instance.inGameUI.Uncrouch();
				Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.AimOn ();
            }
        }

        private void _SetExitUI()
        {
            // Unlike entry, there is no gun-state check here, so any controlled non-driver gets
            // the crouch UI on exit.
            if (_data.shooter.player.playerInfo.playerData.controlledTarget
                && _data.shooter.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
            {
				Singleton.Singleton<GameManager>.Instance.inGameUI.Crouch ();
				Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.AimOff ();
            }
        }

        private void _SetExitStateData()
        {
            // Set on every exit, so a busy move reading this variable next heads toward crouching.
            toStand.Value = false;
        }

        private void _ChangeGunState()
        {
            // Firing is cancelled before the trigger is released on the currently selected gun.
            GunCommandEx.cmd_Gun_Cancle_Fire(_data.shooter.gunManager.selectedGun, false);
            GunCommandEx.cmd_Gun_Detrigger(_data.shooter.gunManager.selectedGun, false);
        }

        private void _AimDirection(bool enable)
        {
            // A shooter without an aim rotator skips aim following on both entry and exit.
            if (_data.shooter.aimRotator != null)
            {
                _data.shooter.aimRotator.FollowAim(enable);
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();

            _InitStateData();

            _SetState();

            _CrouchAnimate();

            _SetEnterUI();

            _AimDirection(true);
        }

        public override void OnExit()
        {
            base.OnExit();

            // The gun is stopped before the UI is switched to crouch.
            _ChangeGunState();

            _SetExitUI();

            _SetExitStateData();

            _AimDirection(false);
        }
    }
}
