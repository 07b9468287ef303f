/*
 * PlayMaker action that marks the gun ZOOMOUT, zooms the owner out when the gun supports zoom, and
 * issues a pack command for the next gun when checkSwap is set. How it ends depends on
 * waitFirerate. WAIT_DONT finishes at once, and WAIT_FIRERATE finishes at the first entry or frame
 * where the trigger controller allows firing. WAIT_EVENT never finishes here, leaving the state
 * change to an event.
 */
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 ZoomOut state action을 정의합니다.")]
	public class ZoomOutGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		public enum WAIT_TYPE
		{
			WAIT_DONT,
			WAIT_FIRERATE,
			WAIT_EVENT,
		}
		public FsmBool checkSwap;
		public WAIT_TYPE waitFirerate;
		private GunStateData _data;
		
		public override void Awake() {
			base.Awake();
		}
		
		private void _InitStateData()
		{
			if (_data == null && obj != null) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}
		
		private void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.ZOOMOUT;
			}
		}
		
		private void _ZoomOut()
		{
			if(_data == null) {
				return;
			}

			if(_data.gun.IsEnableZoom()) {
				_data.gun.Owner.Zoom(false);
			}
		}

		private void _UpdateGun()
		{
			_data.gun.UpdateFrame(Time.deltaTime) ;
		}

		private void _EndCheckFirerate()
		{
			// While firing is blocked, WAIT_FIRERATE returns early and the action keeps running;
			// once CanFire holds, it falls through to the final else and finishes.
			if (waitFirerate == WAIT_TYPE.WAIT_FIRERATE)
			{
				if (!_data.gun.gunTriggerController.CanFire())
				{
					return ;
				}
			}
				
			if (waitFirerate == WAIT_TYPE.WAIT_DONT)
			{
				Finish() ;
			}
			else if (waitFirerate == WAIT_TYPE.WAIT_EVENT)
			{
			}
			else
			{
				Finish() ;
			}
		}
		
		private void _EndCheckSwap()
		{
			if (checkSwap != null && checkSwap.Value)
			{
				_data.gun.UpdateFrame(0.0f) ;
				
				// The next gun's ID goes to the pack command; PackGunFsmAction unpacks only when
				// its unpackGunId equals the manager's next gun ID.
				uint nextGunID = _data.gun.OwnerManager.GetNextGunId() ;
				GunCommandEx.cmd_Gun_Pack(_data.gun, nextGunID, false) ;
			}
		}		
		
		public override void OnEnter()
		{
			_InitStateData() ;
			
			_SetState() ;
			_ZoomOut() ;

			_EndCheckSwap() ;
			
			// 패킷 전송시에 0 초로 강제 전환하기 때문에, 한 프레임에 문제가 발생한다 (예전 코드에서 문제가 있었음 / 루틴이 다른 부분이랑 겹침)
			_data.gun.UpdateFrame(0.0f) ;

			_EndCheckFirerate() ;
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget)
			{
				Debug.Log("[FireInfo]", $"[FireInfo] ZoomOut!!!!");
			}
		}

		public override void OnUpdate()
		{
			_UpdateGun() ;
			_EndCheckFirerate() ;
		}

		public override void OnExit()
		{
			base.OnExit();
			
			_data.gun.UpdateFrame(0.0f) ;
		}
	}
}
