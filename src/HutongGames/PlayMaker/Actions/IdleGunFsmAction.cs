/*
 * Idle state action. Entry caches the GunStateData, sets IDLE, updates the crosshair and runs a
 * smart reload when checkReload is true. Every frame it starts an owner reload if the gun needs an
 * auto reload, then advances the gun.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Idle state action을 정의합니다.")]
	public class IdleGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data = null;
		public FsmBool checkReload;
		public override void Awake()
		{
			base.Awake();
		}

		void _InitStateData()
		{
			if( _data == null && obj != null ) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}
		void _SetState() {

			if( _data != null ) {
				_data.state = GUN_STATE_NEW.IDLE;
			}
		}

		/// <summary>
		/// The crosshair aim turns on only for the controlled-target player, a non-DRIVER owner and
		/// a shooter in STAND. If any of these fails, the crosshair is left as it is.
		/// </summary>
		void _SetUI() {
			if( _data.gun.Owner.player.playerInfo.playerData.controlledTarget &&
				_data.gun.Owner.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.DRIVER &&
				_data.gun.Owner.commander.stateData.state == SHOOTER_STATE.STAND )  
			{
				Singleton.Singleton<GameManager>.Instance.inGameUI.crosshairUI.AimOn ();
			}
		}
		void _CheckReservedReload()
		{
			// 총 변경 확인
			if( checkReload != null && checkReload.Value ) {
				GunCommandEx.cmd_Gun_Reload_Smart( _data.gun, false );
			}
		}

		// 자동 재장전 처리
		void _AutoReload()
		{
			// 자동 재장전 처리
			if( _data.gun.NeedAutoReload() ) {
				_data.gun.Owner.inputController.ReloadStart();
			}
		}
		private void _UpdateGun()
		{
			_data.gun.UpdateFrame( Time.deltaTime );
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			_SetUI();
			_CheckReservedReload();
		}
		public override void OnUpdate()
		{
			base.OnUpdate();

			_AutoReload();
			_UpdateGun();
		}
	}

}
