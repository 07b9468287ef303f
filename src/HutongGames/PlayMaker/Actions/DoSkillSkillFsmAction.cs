/*
 * Skill state while the skill runs. On entering, it sets DOSKILL and shows the button as
 * Activating with its charge count. It then subscribes to the skill's end-request and end-complete
 * callbacks, the commander's slide request and the button's slide input. Finally it pauses the
 * cooldown, puts the owner shooter into its skill command and runs the skill. Each update checks
 * for a cancel. An end request sends the shooter to Idle and end completion issues the skill's End
 * command. OnExit unsubscribes and resumes the cooldown.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Skill State")]
    [HutongGames.PlayMaker.TooltipAttribute("SKill의 State의 값을 변경하고 DoSkill state action을 정의합니다.")]
    public class DoSkillSkillFsmAction : FsmStateAction
    {
        public FsmGameObject obj;

        SkillStateCommander _commander;
		SkillStateData _data;
		BaseSkillButton _btn;
		/// <summary>
		/// Marks a cancel during the current run.
		/// </summary>
		bool _cancle;
		
        private void _InitStateData()
        {
            
            if (_data == null)
            {
                _commander = obj.Value.GetComponent<SkillStateCommander>();
                _data = _commander.skillStateData;
                _btn = _data.skill.GetSkillIButton;
            }
            // Reset outside the null check so every entry starts uncancelled.
            _cancle = false;
        }

        private void _SetState()
        {
            if (_data != null)
            {
                _data.state = SKILL_STATE.DOSKILL;
            }
        }

        private void _SetBtnData()
        {
            if(_btn != null)
            {
				_btn.SetExtenalState(BaseSkillButton.ButtonState.Activating);
                _btn.SetSkillCount(_data.skill.coolTimer.GetNowChargeCount);      
            }
        }

        private void _SetCallbacks()
        {
            _data.skill.endCompleteCallback += _OnEndSkill;
            _data.skill.endReqCallback += _OnReqEndSkill;
            _commander.ReqSlideBtnCallBack += ReadyCursorInput;

			if (_btn != null)
			{
                _btn.onRunSkillCallback2 += _OnInputSlideBtn;
            }
        }

        private void _SetSkillCool(bool pause)
        {
            // A null coolTimer is skipped for both pause and resume.
            if (_data.skill.coolTimer != null && pause)
            {
                _data.skill.coolTimer.Pause();
            }
            else if (_data.skill.coolTimer != null && !pause)
            {
                _data.skill.coolTimer.Resume();
            }
        }

        private void _RemoveCallbacks()
        {
            _data.skill.endCompleteCallback -= _OnEndSkill;
            _data.skill.endReqCallback -= _OnReqEndSkill;
            _commander.ReqSlideBtnCallBack -= ReadyCursorInput;

			if (_btn != null)
			{
                _btn.onRunSkillCallback2 -= _OnInputSlideBtn;
            }
        }

        private void _StartSkill()
        {
            // The shooter enters its skill command before the skill itself runs.
            ShooterCommandEx.cmd_Shooter_Skill(_data.skill.OwnerShooter, true);
            _data.skill.RunSkill();
        }

        private void _CheckCancle()
        {
            if (_data.skill.NeedCancleSkill() == false)
                return;

            // Skills whose manager uses the RECEIVER controller type are never cancelled from
            // here.
            if (_data.skill.OwnerShooter.player.skillManager.controllerType == MAFIA.SKILL_CONTROLLER_TYPE.RECEIVER)
                return;

            //패턴 끊겨서 즉시 쿨하지 않는 경우에만 스킬 쿨 소모
            if (_data.skill.skillBehaviour.immediatelyCool && _data.skill.skillBehaviour.forceCoolTimeRun)
                return;

			// Reached only when the skill asks to cancel, the controller is not RECEIVER, and
			// immediatelyCool and forceCoolTimeRun are not both set.
			_cancle = true;
            _data.skill.CancleSkill();
            // The skill is cancelled first, then the automatic cancel command is issued for it.
            SkillCommandEx.cmd_Skill_Cancle_Auto(_data.skill);
        }

        private void _ReduceSkillChargeCount()
        {
            if (!_cancle)
            {
                _data.skill.coolTimer.ReduceChargeCount();
            }
        }

        private void _OnReqEndSkill()
        {
            ShooterCommandEx.cmd_Shooter_Idle(_data.skill.OwnerShooter);
        }

        private void _OnEndSkill()
        {
            SkillCommandEx.cmd_Skill_End(_data.skill);
        }

		private void _OnInputSlideBtn(float value)
		{
            _commander.InputSlideBtn(value);
			// _btn is non-null here because this handler is only attached when a button exists.
			_btn.SetExtenalState(BaseSkillButton.ButtonState.Activating);
		}

		/// <summary>
		/// The commander callback is registered whether or not a button exists, so _btn may be null.
		/// </summary>
		public void ReadyCursorInput()
		{
			if (_btn != null)
				_btn.SetExtenalState(BaseSkillButton.ButtonState.Input2);
		}

        public override void OnEnter()
        {
            base.OnEnter();

            _InitStateData();

            _SetState();

            _SetBtnData();

            _SetCallbacks();

            // Paused for the whole run and resumed in OnExit.
            _SetSkillCool(true);

            _StartSkill();
        }

        public override void OnUpdate()
        {
            // Runs every frame, so a cancel is caught on the first frame the skill asks for it.
            _CheckCancle();
        }
        

        public override void OnExit()
        {
            base.OnExit();
            
            // Unsubscribing before resuming the cooldown undoes the entry steps in reverse.
            _RemoveCallbacks();

            _SetSkillCool(false);
        }
    }
}
