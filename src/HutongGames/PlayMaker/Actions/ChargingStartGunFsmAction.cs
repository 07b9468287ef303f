/*
 * PlayMaker state action for the start of a gun's charge. On entry it caches the GunStateData from
 * obj's GunStateCommander, sets CHARGING_START, and starts charging on the owner and on the
 * charging effect. It pulls the trigger only when the owner is one this client sends network input
 * for. It never calls Finish, so it advances the gun by Time.deltaTime every frame until a
 * transition leaves the state.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Gun State")]
    [Tooltip("Gun의 State의 값을 변경하고  Charging Start state action을 정의합니다.")]
    public class ChargingStartGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data = null;

        public override void Awake()
		{
			base.Awake();
		}

		void _InitStateData()
		{
			if( _data == null ) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}
		void _SetState() {

			if( _data != null ) {
				_data.state = GUN_STATE_NEW.CHARGING_START;
			}
		}
		// 충전 시작 처리
		void _StartCharging()
		{
			// The owner starts charging only for a positive chargingDuration; a zero or negative
			// duration skips it, while the effect still starts if present.
			if( _data != null && 0.0f < (float)_data.gun.gunData.NowGunStat.chargingDuration ) { 
				_data.gun.Owner.StartCharging((float)_data.gun.gunData.NowGunStat.chargingDuration);
			}
			if( _data != null && _data.gun.chargingEffect != null ) {
				_data.gun.chargingEffect.StartCharging();
			}
		}
		// 실제 발사 처리
		protected void _StartFire() 
		{
			if( _data != null && _data.gun.Owner.NeedSendNet() ) {
				_data.gun.Trigger();
			}
		}
		private void _UpdateGun()
		{
			_data.gun.UpdateFrame( Time.deltaTime );
		}

		// 총알 발사 중지 처리
		protected void _EndFire()
		{
			if( _data != null && _data.gun.Owner.NeedSendNet() ) {
				_data.gun.DeTrigger();
			}
		}

		// 충전 총의 경우 재장전이 읽히지 안토록 처리 
		private void _EndCheck() {
			if( Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet( _data.gun.Owner ) == false ) {
				GunCommandEx.cmd_Gun_Detrigger( _data.gun, false );
			}	
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			_StartCharging();
			_StartFire();
		}
		public override void OnUpdate()
		{
			base.OnUpdate();
			_UpdateGun();
		}
		public override void OnExit()
		{
		}
	}
}
