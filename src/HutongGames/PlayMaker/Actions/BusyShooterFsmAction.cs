/*
 * Drives the shooter between crouched and standing over time. OnEnter caches the shooter's state
 * data and sets STANDING or CROUCHING from toStand. It then works out a signed speed, seeds
 * hideToStandTransition from the previous state, and starts the local Crouch or Uncrouch, sending
 * a packet first when the player needs network sync. Each OnUpdate moves the value by deltaTime
 * times speed times the shooter's stand time ratio and passes it to the animator. On reaching 0 or
 * 1 it clamps the value, ends the move on the shooter and sends the OnCrouch or OnStand FSM event,
 * while SHOOTER_BUSY reports progress every frame.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Shooter State")]
    [HutongGames.PlayMaker.TooltipAttribute("Shooter가 일어나는 도중이거나 앉는 도중의 상태")]
    public class BusyShooterFsmAction : FsmStateAction
    {
        public FsmGameObject obj;
        /// <summary>
        /// 0 means fully crouched and 1 fully standing; this action writes the FSM variable every
        /// frame while it runs.
        /// </summary>
        public FsmFloat hideToStandTransition;
        /// <summary>
        /// True moves the value up toward 1, false moves it down toward 0.
        /// </summary>
        public FsmBool toStand;

        ShooterStateData _data;
        /// <summary>
        /// Signed rate per second at ratio 1; it starts at 1 and keeps its last value when a stat
        /// time is zero or less.
        /// </summary>
        float _currentActionSpeed = 1.0f;
        float _gunSitTime;

        private void _InitStateData()
        {
            // Looked up only once, so later entries reuse the cached data; obj must hold a
            // ShooterStateCommander on the first entry.
            if (_data == null)
            {
                _data = obj.Value.GetComponent<ShooterStateCommander>().shooterStateData;
            }
        }

        private void _SetState()
        {
            if (toStand.Value)
            {
                _data.state = SHOOTER_STATE.STANDING;
            }
            else
            {
                _data.state = SHOOTER_STATE.CROUCHING;
            }
        }

        //일어나는 속도를 설정
        
        private void _SetAnimationData()
        {
            // 운전수는 하드코딩처리
            if(_data.shooter.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
            {
                // Drivers use a fixed half speed, so a full move from 0 to 1 takes 2 seconds at
                // ratio 1.
                if (toStand.Value)
                {
                    _currentActionSpeed = 0.5f;
                }
                else if(toStand.Value == false)
                {
                    _currentActionSpeed = -0.5f;
                }
            }
            else
            {
                if (toStand.Value)
                {
                    // A standTime of zero or less leaves the speed unchanged rather than dividing
                    // by it; standTime 0.25 gives speed 4.
                    if (_data.shooter.gunManager.selectedGun.gunData.NowGunStat.standTime > 0)
                    {
                        _currentActionSpeed = 1.0f / _data.shooter.gunManager.selectedGun.gunData.NowGunStat.standTime;
                    }
                }
                else if (toStand.Value == false)
                {
                    if (_data.shooter.gunManager.selectedGun.gunData.NowGunStat.sitTime > 0)
                    {
                        // Negated so the value falls; sitTime 0.5 gives -2, a full crouch in half
                        // a second at ratio 1.
                        _currentActionSpeed = -1.0f / _data.shooter.gunManager.selectedGun.gunData.NowGunStat.sitTime;
                    }
                }
            }
        }

        //일어서거나 앉는 동작을 실행할 초기의 애니메이션 값
        private void _SetInitTransValue()
        {
            // stateOld is read after _SetState has assigned the new state, so it holds the state
            // being left; any earlier state other than STAND or CROUCH keeps the current value.
            if (_data.stateOld == SHOOTER_STATE.STAND)
            {
                hideToStandTransition.Value = 1.0f;
            }
            else if (_data.stateOld == SHOOTER_STATE.CROUCH)
            {
                hideToStandTransition.Value = 0.0f;
            }
        }
        
        private void _StartEvent()
        {
            if (toStand.Value)
            {
                // The local Crouch or Uncrouch below runs whether or not a packet is sent.
                if (Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet(_data.shooter.player))
                {
                    Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendStand(_data.shooter);
                }
                _data.shooter.Uncrouch();
            }
            else
            {
                if (Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet(_data.shooter.player))
                {
                    Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendHideStart(_data.shooter);
                }
                _data.shooter.Crouch();
            }
        }

        //앉는 동작이 끝났다면 호출되는 함수
        private void _OnCrouch()
        {
            _data.shooter.OnCrouchEnd();
            Fsm.Event("OnCrouch");
        }

        //일어서는 동작이 끝났다면 호출되는 함수
        private void _OnStand()
        {
            // The aim direction is restored before the shooter's end callback and the FSM event.
            _data.shooter.gunManager.SetLastAimDirection();
            _data.shooter.OnUncrouchEnd();
            Fsm.Event("OnStand");
        }

        public override void OnEnter()
        {
            // Order matters: _SetState must run before _SetInitTransValue so that stateOld names
            // the state being left and not the one before it.
            _InitStateData();

            _SetState();

            _SetAnimationData();

            _SetInitTransValue();

            _StartEvent();
        }

        public override void OnUpdate()
        {
            // Recomputed every frame, so a change in the selected gun's stand or sit time takes
            // effect mid-move.
            _SetAnimationData();

            var speedRatio = _data.shooter.shooterAddStat.add_StandTimeRatio;
            // A ratio of zero or less is raised to 0.00001 so the step keeps the sign of the
            // speed, though the move then crawls.
            if (speedRatio <= 0.0f)
                speedRatio = 0.00001f;
            
            if(_currentActionSpeed > 0)
            {
                // Example: speed 4, ratio 1 and deltaTime 0.02 add 0.08 a frame, so starting from
                // 0 the value passes 1 on the 13th frame.
                hideToStandTransition.Value = hideToStandTransition.Value + (Time.deltaTime * _currentActionSpeed*speedRatio);
            }
            else
            {
                hideToStandTransition.Value = hideToStandTransition.Value + (Time.deltaTime * _currentActionSpeed * speedRatio);
            }

           
            
            if(hideToStandTransition.Value <= 0.0f)
            {
                // Overshoot below 0 is clamped before the animator and the end handler see it.
                hideToStandTransition.Value = Mathf.Clamp01(hideToStandTransition.Value);
                _data.animator.SetStandCrouchValue(hideToStandTransition.Value);
                _OnCrouch();
            }
            else if (hideToStandTransition.Value >= 1.0f)
            {
                // Overshoot above 1 is clamped the same way before _OnStand runs.
                hideToStandTransition.Value = Mathf.Clamp01(hideToStandTransition.Value);
                _data.animator.SetStandCrouchValue(hideToStandTransition.Value);
                _OnStand();
            }
            else
            {
                _data.animator.SetStandCrouchValue(hideToStandTransition.Value);
            }

            // Sent every frame, including the final one carrying the clamped 0 or 1.
            _data.shooter.eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.SHOOTER_BUSY, hideToStandTransition.Value);
        }
    }
}
