/*
 * Skill state while the skill can be used. On entering, it sets READY, records usability,
 * remaining cooldown, maximum cooldown and charge count, shows the button as Input1 and hooks its
 * click. Each update compares the live values with the record and calls the button only for what
 * changed. A click starts the skill only when CanUse(true) passes at that moment. OnExit unhooks
 * the click.
 */
namespace HutongGames.PlayMaker.Actions
{
	using UnityEngine;

	[ActionCategoryAttribute("Skill State")]
	[HutongGames.PlayMaker.TooltipAttribute("SKill의 State의 값을 변경하고 Ready state action을 정의합니다.")]
	public class ReadySkillFsmAction : FsmStateAction
	{
		public FsmGameObject obj;

		SkillStateData _data;
		BaseSkillButton _btn;
		ShooterBase _OwnerShooter;
		GunBase _OwnerGun;

		/// <summary>
		/// The last values sent to the button; comparing against them avoids a button call on every
		/// frame.
		/// </summary>
		bool _oldCanSkillUse;
		float _oldSkillCoolTime_Cur;
		float _oldSkillCoolTime_Max;
		float _oldChargeCount;

		private bool _gunStateCheck = true;
		private bool _shooterStateCheck = true;
		private bool _canUseSkill = true;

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
				_data.state = SKILL_STATE.READY;
			}
		}

		private void _SetBtnData()
		{
			if (_btn != null)
			{
				// The record is only filled when a button exists; _UpdateIcon, its only reader,
				// also requires one.
				_oldCanSkillUse = _data.skill.CanUse(true);
				_oldSkillCoolTime_Cur = _data.skill.coolTimer.RemainTime;
				_oldSkillCoolTime_Max = _data.skill.MaxSkillCoolTime;
				_oldChargeCount = _data.skill.coolTimer.GetNowChargeCount;

				_btn.SetDisable(!_oldCanSkillUse);
				_btn.SetExtenalState(BaseSkillButton.ButtonState.Input1);
			}
		}

		private void _SetCallbacks()
		{
			if (_btn != null)
			{
                _btn.onRunSkillCallback1 += _OnClickSkillBtn;
            }
		}

		private void _RemoveCallbacks()
		{
			if (_btn != null)
			{
                _btn.onRunSkillCallback1 -= _OnClickSkillBtn;
            }
		}

        private void _OnClickSkillBtn()
        {
            // Re-checked at click time, so a click after usability has changed does nothing.
            if (_data.skill.CanUse(true))
            {
                _data.skill.OwnerShooter.inputController.StartSkill(_data.skill);
            }
        }

        private void _UpdateIcon()
        {
            if (_btn != null)
            {
                // CanUse(true) is called again after the comparison, so the stored value is
                // whatever it returns at that point.
                if (_oldCanSkillUse != _data.skill.CanUse(true))
                {
                    _oldCanSkillUse = _data.skill.CanUse(true);
                    _btn.SetDisable(!_oldCanSkillUse);
                    _btn.SetExtenalState(BaseSkillButton.ButtonState.Input1);
                }

                // A change in either the remaining time or the max refreshes the cooldown
                // display.
                if (_oldSkillCoolTime_Cur != _data.skill.coolTimer.RemainTime || _oldSkillCoolTime_Max != _data.skill.MaxSkillCoolTime)
                {
                    _oldSkillCoolTime_Cur = _data.skill.coolTimer.RemainTime;
                    _oldSkillCoolTime_Max = _data.skill.MaxSkillCoolTime;
                    // Passes remaining time, not elapsed: a fully cooled skill with a maximum of
                    // 10 is drawn as 0 of 10.
                    _btn.SetCoolTime(_data.skill.coolTimer.RemainTime, _data.skill.MaxSkillCoolTime);
                }

                if (_oldChargeCount != _data.skill.coolTimer.GetNowChargeCount)
                {
                    // The count is redrawn only when it differs from the last one shown.
                    _oldChargeCount = _data.skill.coolTimer.GetNowChargeCount;
                    _btn.SetSkillCount(_data.skill.coolTimer.GetNowChargeCount);
                }
            }
        }

        public override void OnEnter()
		{
			_InitStateData();

			_SetState();

			_SetBtnData();

			_SetCallbacks();
		}

		public override void OnUpdate()
		{
			base.OnUpdate();

            _UpdateIcon();
		}

		public override void OnExit()
		{
			base.OnExit();
			
			_RemoveCallbacks();
		}
	}
}
