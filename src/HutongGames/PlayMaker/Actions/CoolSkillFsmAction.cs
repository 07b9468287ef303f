/*
 * Skill state while the cooldown runs and no charge may be usable. On entering, it sets COOL,
 * resumes the cooldown timer, subscribes to the timer's callback, shows the button as Cooling and
 * checks charges at once. Each update ticks the timer and redraws the button. Once at least one
 * charge exists, it issues CoolReady when the timer allows more than one charge, otherwise Ready.
 * OnExit unsubscribes from the timer.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Skill State")]
    [HutongGames.PlayMaker.TooltipAttribute("SKill의 State의 값을 변경하고 Cool state action을 정의합니다.")]
    public class CoolSkillFsmAction : FsmStateAction
    {
        public FsmGameObject obj;

        SkillStateData _data;
        BaseSkillButton _btn;

        private void _InitStateData()
        {
            if (_data == null)
            {
                _data = obj.Value.GetComponent<SkillStateCommander>().skillStateData;
                _btn = _data.skill.GetSkillIButton;
            }
        }

        private void _SetState()
        {
            if (_data != null)
            {
                _data.state = SKILL_STATE.COOL;
            }
        }

        private void _SetTimer()
        {
            // Takes the skill's base cool time together with its cooldown ratio stat.
            _data.skill.coolTimer.ResumeCool(_data.skill.skillData.coolTime, _data.skill.addSkillStat.coolTimeRatio);
        }

        private void _SetCallbacks()
        {
            // The callback passes a CHARGE_TYPE, so this method group binds to the one-parameter
            // _NextState overload.
            _data.skill.coolTimer.OnCoolCallBack += _NextState;
        }

        private void _RemoveCallbacks()
        {
            // Removed on every exit so re-entering the state does not stack handlers.
            _data.skill.coolTimer.OnCoolCallBack -= _NextState;
        }

        private void _ReduceCoolTime(float damage)
        {
            _data.skill.ReduceCoolTime_OwnerGunType(damage);
        }

        private void _SetBtnData()
        {
            if (_btn != null)
            {
                _btn.SetExtenalState(BaseSkillButton.ButtonState.Cooling);
            }
        }

        private void _UpdateIcon()
        {
            if (_btn != null)
            {
              
                _btn.SetDisable(!_data.skill.CanUse(false));
                _btn.SetExtenalState(BaseSkillButton.ButtonState.Cooling);
                // Shows elapsed time: a maximum of 10 with 7 remaining is drawn as 3 of 10.
                _btn.SetCoolTime(_data.skill.MaxSkillCoolTime - _data.skill.coolTimer.RemainTime, _data.skill.MaxSkillCoolTime);
                _btn.SetSkillCount(_data.skill.coolTimer.GetNowChargeCount);
            }
        }

        private void _UpdateCool()
        {
            _data.skill.coolTimer.Update();
            
        }

        private void _NextState(SkillCooler.CHARGE_TYPE chargeType)
        {
            // Only a CHARGED callback notifies the button; any callback type goes on to the charge
            // check.
            if (chargeType == SkillCooler.CHARGE_TYPE.CHARGED)
            {
                if (_btn != null)
                {
                    _btn.OnEndCooltime();
                }
            }

            _NextState();
        }

        private void _NextState()
        {
            var nowCount = _data.skill.coolTimer.GetNowChargeCount;
            var maxCount = _data.skill.coolTimer.GetMaxChargeCount;

            // At zero charges the state stays Cool. A max of 3 with 1 charge goes to CoolReady; a
            // max of 1 with 1 charge goes to Ready.
            if (nowCount > 0)
            {
                if (maxCount > 1)
                {
                    SkillCommandEx.cmd_Skill_CoolReady(_data.skill);
                }
                else
                {
                    SkillCommandEx.cmd_Skill_Ready(_data.skill);
                }
            }
        }

        public override void OnEnter()
        {
            _InitStateData();

            _SetState();

            _SetTimer();

            _SetCallbacks();

            _SetBtnData();

            // Checked on entering as well, so a skill that already holds a charge leaves Cool at
            // once.
            _NextState();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            _UpdateCool();
            _UpdateIcon();
        }

        public override void OnExit()
        {
            base.OnExit();

            _RemoveCallbacks();
        }
    }
}
