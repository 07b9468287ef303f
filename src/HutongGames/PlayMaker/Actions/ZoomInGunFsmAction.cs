/*
 * PlayMaker action that marks the gun ZOOMIN and zooms the owner in when the gun allows zoom. It
 * also plays the zoom effect if one is set. A zoom packet is sent when the gun can charge or zoom
 * and the owner's data must be sent, and the action then finishes at once. Its protected helpers
 * are shared with the manual variant.
 */
using UnityEngine;
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 ZoomIn state action을 정의합니다.")]
	public class ZoomInGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		public FsmBool checkSwap;
		public FsmBool checkReload;
		private GunStateData _data;
		
		public override void Awake() {
			base.Awake();
		}
		
		protected void _InitStateData()
		{
			if (_data == null && obj != null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}
		
		protected void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.ZOOMIN;
			}
		}

		protected void _ZoomIn()
		{
			if(_data == null) {
				return;
			}
			if(_data.gun.IsEnableZoom()) {
				_data.gun.Owner.Zoom(true);
			}

			if (null != _data.gun.zoomEffect)
			{
				_data.gun.zoomEffect.Play() ;
			}
		}

		protected void _UpdateGun()
		{
			_data.gun.UpdateFrame(Time.deltaTime) ;
		}

		protected void _SendPacket()
		{
			if (_data.gun.IsEnableCharging() || _data.gun.IsEnableZoom())
			{
				if (BattlePlayerManager.Instance.NeedSendNet(_data.gun.Owner))
				{
					BattleServerClient.Instance.sendPacketHandler.SendZoom(_data.gun.Owner, true, false);
				}
			}
		}

		protected void _EndProcess()
		{
			// Calling Finish in OnEnter ends the action in its entry frame, so OnUpdate's gun
			// update matters for the manual subclass, which does not finish.
			Finish();
		}

		protected void _ResetFsmVar()
		{
			// Both flags are cleared on every exit so their values do not carry over to the next
			// entry of this state.
			checkSwap.Value = false ;
			checkReload.Value = false ;
		}
		
		public override void OnEnter()
		{
			_InitStateData() ;
			
			_SetState() ;
			_ZoomIn() ;
			
			_SendPacket() ;
			_EndProcess() ;
		}

		public override void OnUpdate()
		{
			_UpdateGun() ;
		}

		public override void OnExit()
		{
			_ResetFsmVar() ;
		}
	}
}
