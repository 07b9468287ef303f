/*
 * PlayMaker action for a full-magazine reload. On entry it resets firing, sends the reload when
 * this owner's data must be sent, and sets the state value. It then starts the reload animation,
 * timed by the gun's reload time scaled by the shooter's ratio, and turns off zoom and aim while
 * showing the reload UI. Each frame re-applies the animation speed if that time changes. When the
 * animator's end callback fires, the magazine is refilled, the server is told the full size, the
 * UI is ended and the gun is sent to idle.
 */
using UnityEngine;
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Reload state action을 정의합니다.")]
	public class ReloadGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data;
		
		private float _reloadRatio;
		
		private void _InitStateData()
		{
			if (_data == null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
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

			// _reloadRatio holds the scaled reload time and is the baseline _UpdateAnimation
			// compares against. Example: ReloadTime 1.5 × add_ReloadTimeRatio 0.8 = 1.2.
			_reloadRatio = _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio ;

			_data.gun.Owner.mafiaAnimator.endReloadCallback = _CallBackReloadEnd ;
			_data.gun.Owner.mafiaAnimator.Reload(_data.gun.ReloadAnimationTime, _reloadRatio);
		}

		private void _UpdateAnimation()
		{
			if (_data == null)
			{
				return ;
			}
			
			float reloadtime = _data.gun.ReloadTime * _data.gun.Owner.shooterAddStat.add_ReloadTimeRatio ;
			if (reloadtime != _reloadRatio)
			{
				_reloadRatio = reloadtime ;
				_data.gun.Owner.mafiaAnimator.SetReloadSpeed(_data.gun.ReloadAnimationTime, _reloadRatio);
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
				GameManager.Instance.inGameUI.ReloadStart();
			}
		}

		private void _CallBackReloadEnd()
		{
			// The magazine is refilled first, and the packet then reports the magazine's maximum
			// size as the loaded count.
			_data.gun.magazine.ChangeMagazine() ;

			BattleServerClient.Instance.sendPacketHandler.SendReloadEnd(_data.gun.Owner, _data.gun.magazine.GetMaxMagazineSize());
			
			// 길드전 예외처리
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget) 
			{
				GameManager.Instance.inGameUI.ReloadEnd() ;
			}
			
			_data.gun.ReloadEnd() ;
			_OnEnd() ;
		}

		private void _ResetTriggerTime() {
			if (_data != null) {
				_data.gun.gunTriggerController.FireTimeReset();
			}
		}

		private void _OnEnd()
		{
			GunCommandEx.cmd_Gun_Idle(_data.gun, false);
		}

		public override void OnEnter()
		{
			base.OnEnter();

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
			// Clearing the callback on exit keeps a late reload-end from refilling the magazine
			// once the state has been left.
			_data.gun.Owner.mafiaAnimator.endReloadCallback = null;
		}
	}
}
