/*
 * PlayMaker state action for the end of a gun's charge. On entry it caches the GunStateData from
 * obj's GunStateCommander, sets the state to CHARGING_END and finishes at once. The EndCharging
 * calls on the owner and on the charging effect wait until the state is left.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고  Charging End state action을 정의합니다.")]
	public class ChargingEndGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data = null;

		void _InitStateData()
		{
			if( _data == null ) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}

		void _SetState() {

			if( _data != null ) {
				_data.state = GUN_STATE_NEW.CHARGING_END;
			}
		}

		// 충전 종료 처리
		void _EndCharging()
		{
			if( _data != null ) { 
				_data.gun.Owner.EndCharging();
			}
			if( _data != null && _data.gun.chargingEffect != null ) {
				_data.gun.chargingEffect.EndCharging();
			}
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			Finish();
		}

		public override void OnExit()
		{
			_EndCharging();
		}
	}
}
