/*
 * Fire state for charging guns, built on FireGunFsmAction. It releases the trigger on entry
 * instead of pulling it, and its own _ResetFire hides the base one and ends with ResetAllButFirst
 * instead of ResetFire. The base OnUpdate still advances the gun and checks for a break.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Fire state action을 정의합니다.")]
	public class FireChagingGunFsmAction : FireGunFsmAction
	{
		private void _ResetFire()
		{
			if( _data != null ) {
				_data.gun.gunTriggerController.DetriggerForce();
				_data.gun.ResetAllButFirst();
			}
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			_EndFire();
		}
		public override void OnExit()
		{
			_SendEndPacket();
			_ResetFire();
		}
	}

}
