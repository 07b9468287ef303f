/*
 * PlayMaker action for the gun's per-round reload state (state value RELOADBERAK), where each
 * animator reload-end callback adds one bullet. On entry it resets firing and sends the reload
 * when this owner's data must be sent. It then starts a clip-based reload animation timed by the
 * gun's reload time and the shooter's ratio, and turns off zoom and aim. Each callback reports one
 * bullet to the server and loads it, and once the magazine is full it ends the loop and sends the
 * gun to idle. While the state runs, trigger events are consumed whenever the gun cannot fire.
 */
using UnityEngine;
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 ReloadBreak state action을 정의합니다.")]
	public class ReloadBreakGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data;
		
		/// <summary>
		/// True from entry until _OnEndAnimation runs. OnExit reads it to end the animation only if
		/// the full-magazine path has not already done so.
		/// </summary>
		bool _bAniStart;

		/// <summary>
		/// Last applied reload time, compared each frame to catch changes in the shooter's ratio;
		/// 5.0 holds only until the first entry.
		/// </summary>
		float _cycleReloadTime = 5.0f ;

		private void _DisableCallback()
		{
		}

		private void _InitStateData()
		{
			if (_data == null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}

			_bAniStart = true;

			_DisableCallback() ;
		}

		private void _ResetGun()
		{
			_data.gun.ResetFire() ;
		}

		private void _SendPacket()
		{
			if (BattlePlayerManager.Instance.NeedSendNet(_data.gun.Owner.player))
			{
				_data.gun.Reload_Net() ;
			}
		}
		
		private void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.RELOADBERAK;
			}
		}

		private void _StartAnimation()
		{
			_data.gun.Reload() ;

			// Example: ReloadTime 2.0 and add_ReloadTimeRatio 0.5 give 1.0. That value is cached
			// here and also passed to ReloadClipBased along with the magazine size.
			_cycleReloadTime = _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio ;

			_data.gun.Owner.mafiaAnimator.endReloadCallback = _CallBackReloadEnd ;
			_data.gun.Owner.mafiaAnimator.ReloadClipBased(_data.gun.ReloadAnimationTime, _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio, ( int )_data.gun.gunData.NowGunStat.magazineSize) ;
			
			_StartCheckReloadRunning() ;
		}

		private void _UpdateAnimation()
		{
			if (_data == null)
			{
				return ;
			}
			
			float reloadtime = _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio ;
			// The float comparison is exact, so any change in ReloadTime or the ratio re-applies
			// the animation speed and re-registers the callback.
			if (reloadtime != _cycleReloadTime)
			{
				_cycleReloadTime = reloadtime ;
				
				_data.gun.Owner.mafiaAnimator.endReloadCallback = _CallBackReloadEnd ;
				_data.gun.Owner.mafiaAnimator.SetSpeedReloadClipBased(_data.gun.ReloadAnimationTime, _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio, ( int )_data.gun.gunData.NowGunStat.magazineSize) ;
				_StartCheckReloadRunning();
			}
		}
		
		private void _UpdateGun()
		{
			_data.gun.UpdateFrame(Time.deltaTime) ;
		}

		private void _SetUI()
		{
			// 팝업 Off
			_data.gun.Owner.Zoom(false);
			// UI
			// 팝업 Off
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget)
			{
				GameManager.Instance.inGameUI.crosshairUI.AimOff();
			}
		}

		private void _CallBackReloadEnd()
		{
			// The server is told of exactly one bullet per callback, matching the single AddBullet
			// below.
			BattleServerClient.Instance.sendPacketHandler.SendReloadEnd(_data.gun.Owner, 1);
			
			_data.gun.magazine.AddBullet() ;

			_data.gun.ReloadEnd() ;
			// 길드전 예외처리
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget)
			{
				GameManager.Instance.inGameUI.ReloadEnd() ;
			}
			
			// When the magazine is full, the loop animation ends and the gun returns to idle;
			// otherwise the callback stays set and the next cycle loads another round.
			if (_data.gun.magazine.IsFull())
			{
				_data.gun.Owner.mafiaAnimator.ReloadLoopEnd() ;
				_OnEnd();
			}

			_StartCheckReloadRunning() ;
		}

		private void _ResetTriggerTime() {
			if (_data != null) {
				_data.gun.gunTriggerController.FireTimeReset();
			}
		}

		/// <summary>
		/// Runs from both the full-magazine path and OnExit, and clearing _bAniStart keeps it from
		/// running twice.
		/// </summary>
		private void _OnEndAnimation()
		{
			_data.gun.gunController.ReloadLoopEnd();
			_data.gun.magazine.EraseOverChargeBullets() ;
			_data.gun.Owner.mafiaAnimator.endReloadCallback = null;
			_bAniStart = false;
		}
		
		private void _OnEnd()
		{
			_OnEndAnimation();
			
			GunCommandEx.cmd_Gun_Idle(_data.gun, false);
		}

		public override void OnEnter()
		{
			base.OnEnter() ;

			_InitStateData() ;
			

			_ResetGun() ;
			
			_SendPacket() ;

			_SetState() ;
			
			_StartAnimation();

			_SetUI();
		}
		
		public override void OnUpdate()
		{
			_UpdateAnimation() ;
			_UpdateGun() ;
		}
		
		public override void OnExit() {
			base.OnExit();

			// Run before leaving so that an interrupted reload still ends the loop, trims extra
			// bullets and clears the callback.
			_CheckEndReloadAnimation();
			_DisableCallback() ;
		}

		private void _CheckEndReloadAnimation()
		{
			if (_bAniStart)
			{
				_OnEndAnimation() ;
			}
		}

		private void _StartCheckReloadRunning()
		{
			_DisableCallback();
		}

		public override bool Event(FsmEvent fsmEvent)
		{
			// Returning true consumes a cmd_Gun_Trigger event while the trigger controller forbids
			// firing; other events, and triggers while firing is allowed, return false.
			if ( string.Compare( fsmEvent.Name, "cmd_Gun_Trigger" ) == 0 &&
				!_data.gun.gunTriggerController.CanFire())
			{
				return true ;
			}
			
			return false ;
		}
	}
}
