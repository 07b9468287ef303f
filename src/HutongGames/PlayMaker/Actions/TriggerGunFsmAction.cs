/*
 * PlayMaker action for the firing state. Entering it marks the state TRIGGER and pulls the gun's
 * trigger. Each frame it starts a reload through the input controller when the gun needs one, then
 * advances the gun by the frame time. Leaving it releases the trigger.
 */
using UnityEngine;
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Trigger state action을 정의합니다.")]
	public class TriggerGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data;

		public override void Awake() {
			base.Awake();
		}
		
		private void _InitStateData()
		{
			if (_data == null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}

		private void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.TRIGGER;
			}
		}

		private void _Trigger()
		{
			_data.gun.Trigger();
		}

		private void _AutoReload()
		{
			if (_data.gun.NeedAutoReload())
			{
				_data.gun.Owner.inputController.ReloadStart();
			}
		}

		private void _UpdateGun()
		{
			_data.gun.UpdateFrame(Time.deltaTime) ;
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			_InitStateData() ;

			_SetState() ;

			_Trigger();
		}
		
		public override void OnUpdate() {
			base.OnUpdate();
			
			_AutoReload() ;
			
			_UpdateGun();
		}
		
		public override void OnExit() {
			base.OnExit();
			// DeTrigger pairs with the Trigger in OnEnter, so every exit, including into a reload,
			// releases the trigger.
			_data.gun.DeTrigger();
		}
	}
}
