/*
 * Skill state in which charges refill while at least one can still be used. On entering, it sets
 * COOLREADY and subscribes to the cooldown timer's callback. It then resumes the cooldown, shows
 * the button as cooling-with-input, hooks the button's click and checks charges at once. Each
 * update ticks the timer and redraws the button, and each timer callback re-checks whether charges
 * are full, issuing the Ready command when they are. OnExit removes both handlers.
 */
namespace HutongGames.PlayMaker.Actions
{
	using UnityEngine;

	[ActionCategoryAttribute("Skill State")]
	[HutongGames.PlayMaker.TooltipAttribute("SKill의 State의 값을 변경하고 CoolReady state action을 정의합니다.")]
	public class CoolReadySkillFsmAction : FsmStateAction
	{
		public FsmGameObject obj;

		SkillStateData _data;
		BaseSkillButton _btn;
        ShooterBase _OwnerShooter;
        GunBase _OwnerGun;

        private void _InitStateData()
		{
			if (_data == null)
			{
				_data = obj.Value.GetComponent<SkillStateCommander>().skillStateData;
				// The skill may have no button, so every button call in this class is guarded by a
				// null check.
				_btn = _data.skill.GetSkillIButton;
                _OwnerGun = BattleObject.GetGun(_data.skill.OwnerSEHolder.OwnerBattleObject);
			}
		}

		private void _SetState()
		{
			if (_data != null)
			{
				_data.state = SKILL_STATE.COOLREADY;
			}
		}

		private void _SetTimer()
		{
			// The handler is added here and removed again in OnExit.
			_data.skill.coolTimer.OnCoolCallBack += _AddCargeCount;
			_data.skill.coolTimer.ResumeCool(_data.skill.skillData.coolTime, _data.skill.addSkillStat.coolTimeRatio);
		}

		private void _AddCargeCount(SkillCooler.CHARGE_TYPE chargeType)
		{
			// Only a CHARGED callback tells the button its cooldown ended; every callback type
			// goes on to re-check the count.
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
			// Compared with skillData.maxChargeCount. With a max of 3, reaching 3 charges goes to
			// Ready, while 1 or 2 only updates the shown count.
			if (_data.skill.coolTimer.GetNowChargeCount == _data.skill.skillData.maxChargeCount)
			{
				SkillCommandEx.cmd_Skill_Ready(_data.skill);
			}
			else
			{
				if(_btn != null)
				{
					_btn.SetSkillCount(_data.skill.coolTimer.GetNowChargeCount);
				}
			}
		}

        private void _SetBtnData()
        {
            if (_btn != null)
            {
                _btn.SetDisable(!_data.skill.CanUse(true));
                _btn.SetExtenalState(BaseSkillButton.ButtonState.CoolingAndInput);
            }
        }

		private void _SetCallbacks()
		{
			if(_btn != null)
			{
                _btn.onRunSkillCallback1 += _OnClickSkillBtn;
            }
		}

		private void _RemoveCallbacks()
		{
			if(_btn != null)
			{
                _btn.onRunSkillCallback1 -= _OnClickSkillBtn;
            }
		}

        private void _ReduceCoolTime(float damage)
        {
            _data.skill.ReduceCoolTime_OwnerGunType(damage);
        }

        private void _OnClickSkillBtn()
        {
            // A click is routed through the owner shooter's input controller rather than changing
            // the skill state here.
            _data.skill.OwnerShooter.inputController.StartSkill(_data.skill);
        }

        private void _UpdateIcon()
        {
            if (_btn != null)
            {
                
                _btn.SetDisable(!_data.skill.CanUse(true));
                _btn.SetExtenalState(BaseSkillButton.ButtonState.CoolingAndInput);
                // Shows elapsed time: a maximum of 10 with 4 remaining is drawn as 6 of 10.
                _btn.SetCoolTime(_data.skill.MaxSkillCoolTime - _data.skill.coolTimer.RemainTime, _data.skill.MaxSkillCoolTime);
                _btn.SetSkillCount(_data.skill.coolTimer.GetNowChargeCount);
            }
        }

        private void _UpdateCool()
        {
            _data.skill.coolTimer.Update();         
        }

        public override void OnEnter()
		{
			_InitStateData();

			_SetState();

			_SetTimer();

            _SetBtnData();

            _SetCallbacks();

			// Also checked on entering, so a skill already at maximum charge moves straight to
			// Ready.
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
            // Must mirror the subscription in _SetTimer; otherwise each re-entry would add another
            // handler and every callback would run once per entry.
            _data.skill.coolTimer.OnCoolCallBack -= _AddCargeCount;
        }
	}
}
