/*
 * PlayMaker action for the gun's unpack state, the second half of a swap. On entry it marks the
 * state UNPACK and derives a fire-ready time, a skill-ready time and an animation speed from the
 * gun's swap-out stats and the shooter's swap ratio. It then starts the swap animation, a
 * coroutine that counts frame time, and hands the animator the gun's stats. The coroutine moves
 * the state to IDLE_SKILL once the skill time passes. After the fire time it runs
 * _OnEndChangeGunCallback, which sends the gun to idle and, for the controlled player, ends the
 * swap UI and loads the camera recoil settings. If the ratio changes, the values are recomputed
 * and the timer restarts.
 */
using System.Collections;
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Unpack state action을 정의합니다.")]
	public class UnpackGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data;
		private bool _changedGun;

        private Coroutine _EndChangeGunCoroutine;

		private float _resultGunFireTime;
		private float _resultSkillFireTime;
		
		private float _aniSpeedRatio;
		
		/// <summary>
		/// Set by the first _SetAnimation call and never cleared, so _UpdateSwapTime is skipped
		/// only before the first entry.
		/// </summary>
		private bool _initAnimation = false;

		private const float _swapOutAniClipTime = 0.77f;

		private void _InitStateData()
        {
			if (_data == null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}

			_changedGun = false ;
		}
		
		private void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.UNPACK;
			}
		}

		private void _SetSKillState()
		{
			if (_data != null) 
			{
				_data.state = GUN_STATE_NEW.IDLE_SKILL ;
			}
		}
		

		private void _DisableCallback()
		{
			if (_EndChangeGunCoroutine != null)
			{
				StopCoroutine(_EndChangeGunCoroutine) ;
				_EndChangeGunCoroutine = null ;
			}
		}
		
		private void _UpdateSwapTime()
		{
			//	최초 동작시 설정을 하지 않는다
			if (!_initAnimation)
			{
				return ;
			}

			// This is the same fire time that _UpdateSwapTimeValue computes. Only an exact
			// mismatch, such as a changed swap ratio, recomputes all three values and restarts the
			// timer from zero.
			float resultFireTime = (float)_data.gun.gunInfo.stat.AvailableShotTime / _swapOutAniClipTime * (float)_data.gun.gunInfo.stat.swapOutTime * _data.gun.Owner.shooterAddStat.add_SwapTimeRatio ;
			if (resultFireTime <= 0)
			{
				resultFireTime = 0.0001f;
			}

			if (resultFireTime != _resultGunFireTime)
			{
				_UpdateSwapTimeValue() ;
				_SetAnimation();
			}
		}
		
		private void _UpdateSwapTimeValue()
		{
			// Example: AvailableShotTime 0.5, swapOutTime 1.0 and ratio 1.0 give 0.5 / 0.77 × 1.0
			// ≈ 0.649 s before firing, and an animation speed of 0.77 / 1.0 = 0.77. Non-positive
			// times are clamped to 0.0001 so the coroutine loop still ends.
			_resultGunFireTime = (float)_data.gun.gunInfo.stat.AvailableShotTime / _swapOutAniClipTime * (float)_data.gun.gunInfo.stat.swapOutTime * _data.gun.Owner.shooterAddStat.add_SwapTimeRatio ;
			if (_resultGunFireTime <= 0)
			{
				_resultGunFireTime = 0.0001f;
			}

			_resultSkillFireTime = (float)_data.gun.gunInfo.stat.AvailableSkillTime / _swapOutAniClipTime * (float)_data.gun.gunInfo.stat.swapOutTime * _data.gun.Owner.shooterAddStat.add_SwapTimeRatio ;
			if (_resultSkillFireTime <= 0)
			{
				_resultSkillFireTime = 0.0001f;
			}

			_aniSpeedRatio = _swapOutAniClipTime / ((float)_data.gun.gunInfo.stat.swapOutTime * _data.gun.Owner.shooterAddStat.add_SwapTimeRatio) ;
		}
		
		private void _SetAnimation()
		{
			_initAnimation = true;

			if (null != _data.gun.Owner.mafiaAnimator) 
			{
				_data.gun.Owner.mafiaAnimator.SetSwapAnimationRatio(_aniSpeedRatio) ;
			}
		
			if (null != _data.gun.Owner.mafiaAnimator) 
			{
				_DisableCallback();
				_EndChangeGunCoroutine = StartCoroutine(_EndChangeGun());
			}
		}

        private IEnumerator _EndChangeGun()
	    {
	        Debug.Log("[SWAP]", $"swap out start");

		    float time = Time.realtimeSinceStartup ;
	        
		    float addTime = 0 ;
	        
		    bool skillFireCheck = false ;
			// addTime sums scaled frame time from this coroutine's start, while
			// realtimeSinceStartup feeds only the log. The first yield lets at least one frame
			// pass before any check.
			while (_resultGunFireTime > addTime)
			{
				yield return null ;
				addTime += Time.deltaTime ;

				// skillFireCheck makes the IDLE_SKILL switch happen once, when the skill time is
				// first passed; for example, AvailableSkillTime 0.3 at the stats above gives ≈0.39
				// s.
				if (!skillFireCheck && _resultSkillFireTime < addTime)
				{
					skillFireCheck = true ;

					_SetSKillState();
				}
			}
				
			time = Time.realtimeSinceStartup - time ;
	            Debug.Log("[SWAP]", $"swap out End, {time}");
	        _OnEndChangeGunCallback();
	    }
		
	    private void _SetGunData()
	    {
			if (_data.gun.Owner.mafiaAnimator != null)
			{
				_data.gun.Owner.mafiaAnimator.SetGunInfo(_data.gun.gunStat) ;
			}
		}

		private void _OnEndChangeGunCallback()
		{
			// A timer that finishes after the FSM has left this state does nothing.
			if(Fsm.ActiveState != State)
			{
				return;
			}

			_DisableCallback();

			// _changedGun is reset on each entry, so the end-of-swap steps run at most once per
			// entry.
			if (_changedGun)
			{
				return ;
			}
			_changedGun = true ;
			
			_data.gun.UpdateGunAIData() ;
			
			_data.gun.Owner.inputController.EndChangeGun() ;

			GunCommandEx.cmd_Gun_Idle(_data.gun, false) ;


			// 길드전 예외처리
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget)
			{
				GameManager.Instance.inGameUI.SwapGunEnd() ;

				// The camera's fire-animation and recoil parameters come from the gun's current
				// stats and are set only for the controlled player.
				GameManager.Instance.cameraManager.SetFireAnimParam(_data.gun.gunData.NowGunStat.rotationX, _data.gun.gunData.NowGunStat.rotationZ, _data.gun.gunData.NowGunStat.movementX, _data.gun.gunData.NowGunStat.movementY, _data.gun.gunData.NowGunStat.movementZ, _data.gun.gunData.NowGunStat.amplitudeX, _data.gun.gunData.NowGunStat.amplitudeZ, _data.gun.gunData.NowGunStat.decrementRotation, _data.gun.gunData.NowGunStat.decrementPosition) ;
				Debug.Log("[Recoil]", $"_OnEndChangeGunCallback : {_data.gun.gunInfo.gunPrefab}") ;
					
				GameManager.Instance.cameraManager.SetGunRecoil(_data.gun.recoil) ;
			}
		}
		
		private void _ResetTriggerTime() {
			if (_data != null) {
				_data.gun.gunTriggerController.FireTimeReset();
			}
		}
		
		public override void OnEnter()
		{
			base.OnEnter();

			_InitStateData() ;

			_SetState() ;

			_UpdateSwapTimeValue() ;
			_SetAnimation() ;

			_SetGunData() ;
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			
			_UpdateSwapTime();
		}
		
		/// <summary>
		/// Every exit resets the trigger fire time and stops the timer, so the swap cannot end from
		/// a later state.
		/// </summary>
		public override void OnExit()
		{
			base.OnExit();
			_ResetTriggerTime();

			_DisableCallback();
			
			_data.gun.Owner.mafiaAnimator.endChangeGunCallback = null ;
		}
	}
}
