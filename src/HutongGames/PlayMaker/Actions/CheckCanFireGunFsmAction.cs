/*
 * Sets the gun state to CHECK_CAN_FIRE on entry and asks the trigger controller whether it can
 * fire. If it can, the action finishes; otherwise a cancel-fire command goes out through
 * GunCommandEx and the action does not finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Gun State")]
    [Tooltip("Gun의 State의 값을 변경하고  Check can fire state action을 정의합니다.")]
    public class CheckCanFireGunFsmAction : FsmStateAction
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
				_data.state = GUN_STATE_NEW.CHECK_CAN_FIRE;
			}
		}

		void _CheckCanFire()
		{
			if( _data.gun.gunTriggerController.CanFire() == false ) {
				GunCommandEx.cmd_Gun_Cancle_Fire( _data.gun, false );
			} else {
				Finish();
			}
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			_CheckCanFire();
		}
	}
}
