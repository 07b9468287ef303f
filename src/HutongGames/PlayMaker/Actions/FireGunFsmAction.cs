/*
 * Fire state used by gun actions. Entry caches the GunStateData and the gun as a BulletGun, sets
 * FIRE and pulls the trigger. Each frame advances the gun and checks whether firing should stop.
 * Exit sends the end packet and releases the trigger. Trigger, detrigger and cancel are issued
 * only for owners this client sends network input for.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Fire state action을 정의합니다.")]
	public class FireGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		protected GunStateData _data = null;
		protected BulletGun _gun = null;

		public override void Awake()
		{
			base.Awake();
		}

		/// <summary>
		/// Runs the lookup once. _gun stays null when the gun is not a BulletGun, and _BreakFire
		/// then reports no break.
		/// </summary>
		protected void _InitStateData()
		{
			if( _data == null && obj != null ) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
				_gun = _data.gun as BulletGun;
			}
		}

		protected void _SetState() {

			if( _data != null ) {
				_data.state = GUN_STATE_NEW.FIRE;
			}
		}
		protected void _StartFire() 
		{
			if( _data != null && _data.gun.Owner.NeedSendNet() ) {
				_data.gun.Trigger();
			}
		}

		protected void _EndFire()
		{
			if( _data != null && _data.gun.Owner.NeedSendNet() ) {
				_data.gun.DeTrigger();
			}
		}

		protected void _ResetFire()
		{
			if( _data != null ) {
				_data.gun.gunTriggerController.DetriggerForce();
				_data.gun.ResetFire();
			}
		}
		protected void _UpdateGun()
		{
			_data.gun.UpdateFrame( Time.deltaTime );
		}

		/// <summary>
		/// Cancels fire in two cases: an auto reload is needed while no fire action is running, or
		/// _BreakFire finds the trigger at ENDTRIGGER with no fire action running.
		/// </summary>
		protected void _CheckBreak()
		{
			if( Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet( _data.gun.Owner ) == false ) {
				return ;
			}

			if( (_data.gun.NeedAutoReload() && _gun.IsDoingFireAction()==false ) || _BreakFire() ) {
				GunCommandEx.cmd_Gun_Cancle_Fire( _data.gun, false );
			}
		}

		protected bool _BreakFire()
		{
			if( _gun!= null && _gun.gunTriggerController.gunTriggerState == GUN_TRIGGER_STATE.ENDTRIGGER && _gun.IsDoingFireAction()== false ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only charging or zoom guns send this. A SendZoom with both flags false goes out only
		/// when this client sends for the owner.
		/// </summary>
		protected void _SendEndPacket()
		{
			if( _data.gun.IsEnableCharging() || _data.gun.IsEnableZoom() ) { 
				if( Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet( _data.gun.Owner ) ) {
					Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendZoom( _data.gun.Owner , false, false );
				}
			}
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
			_StartFire();
		}
		public override void OnUpdate()
		{
			_UpdateGun();
			_CheckBreak();
		}
		public override void OnExit()
		{
			_SendEndPacket();
			_EndFire();
		}
	}

}
