/*
 * PlayMaker action for the gun's pack state, the first half of a weapon swap. On entry it resets
 * firing and reports the swap to the server when this owner's data must be sent. It then marks the
 * state PACK, starts the change-gun animation together with a coroutine timer, and starts hiding
 * the reload. Both the animator callback and the timer lead to _OnPackGunCallBack, and the
 * _changedGun flag lets only the first one act. When the next gun's ID equals unpackGunId, that
 * callback changes the gun slot and issues the unpack command for the selected gun.
 */
using System.Collections;
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Pack state action을 정의합니다.")]
	public class PackGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		public FsmInt unpackGunId;
		private GunStateData _data;
		private bool _changedGun;
		private Coroutine _StartChangeGunCoroutine;
		public bool nextGun = true;

		private void _InitStateData()
		{
			if (_data == null) 
			{
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}

			_changedGun = false ;
		}

		private void _ResetGun()
		{
			_data.gun.ResetFire() ;
		}

		private void _SendPacket()
		{
			// The packet names the owner's other gun, which is found by this gun's ID; nothing is
			// sent if no other gun exists.
			if (BattlePlayerManager.Instance.NeedSendNet(_data.gun.Owner.player))
			{
				GunBase otherGun = _data.gun.OwnerManager.GetOtherGun((int)_data.gun.gunInfo.ID) ;
				if (otherGun != null)
				{
					BattleServerClient.Instance.sendPacketHandler.SendGunSwap(_data.gun.Owner, otherGun.gunInfo.ID) ;
				}
			}
		}
		
		private void _SetState() {
			if (_data != null) {
				_data.state = GUN_STATE_NEW.PACK;
			}
		}
		
		private void _DisableCallback()
		{
			if (_StartChangeGunCoroutine != null)
			{
				StopCoroutine(_StartChangeGunCoroutine) ;
				_StartChangeGunCoroutine = null ;
			}
		}
		
		private void _StartAnimation()
		{
			if (null != _data.gun.Owner.mafiaAnimator) 
			{
				_data.gun.Owner.mafiaAnimator.changeGunCallback = _OnPackGunCallBack ;

				GunBase nextGun = _data.gun.OwnerManager.GetNextGun() ;
				
				// Swap time is swapInTime scaled by the shooter's swap ratio, and a non-positive
				// product falls back to 1. Example: swapInTime 0.5 and ratio 0.8 give a 0.4 s
				// wait, and StartChangeGun receives 0.23 / 0.4 = 0.575.
				float swaptimeRatio = (float)_data.gun.gunInfo.stat.swapInTime * _data.gun.Owner.shooterAddStat.add_SwapTimeRatio ;
				if (swaptimeRatio <= 0)
				{
					swaptimeRatio = 1.0f ;
				}

				_data.gun.Owner.mafiaAnimator.StartChangeGun(0.23f / swaptimeRatio) ;

				// Any earlier timer is stopped before the new one starts, so at most one coroutine
				// can call back.
				_DisableCallback();
				_StartChangeGunCoroutine = StartCoroutine(_StartChangeGun(swaptimeRatio));
			}
		}
		
		private IEnumerator _StartChangeGun(float time) 
		{
			yield return new WaitForSeconds(time);
			_OnPackGunCallBack();
		}
		
		private void _OnPackGunCallBack() 
		{
			// A callback or timer that arrives after the FSM has left this state is ignored.
			if(Fsm.ActiveState != State)
			{
				return;
			}

			_DisableCallback();

			if (_changedGun)
			{
				return ;
			}
			_changedGun = true ;
			
			// Clearing the animator callback keeps the other trigger path from calling back in.
			_data.gun.Owner.mafiaAnimator.changeGunCallback = null ;
			
			GunBase nextGun = _data.gun.OwnerManager.GetNextGun() ;
			if (nextGun == null)
			{
				Debug.LogError("Cant find nextGun!! / PackGunFsmAction::_OnPackGunCallBack") ;
				return ;
			}

			if (_data.gun.Owner.mafiaAnimator != null)
			{
				_data.gun.Owner.mafiaAnimator.SetGunInfo(nextGun.gunStat) ;
			}

			uint nextGunID = _data.gun.OwnerManager.GetNextGunId() ;
			// The slot change and unpack command happen only when the requested unpack gun is the
			// manager's next gun; otherwise only the animator's gun info has changed.
			if (unpackGunId.Value == nextGunID)
			{
				_SetUI() ;

				_data.gun.OwnerManager.ChangeGuntSlot() ;

				GunCommandEx.cmd_Gun_Unpack(_data.gun.OwnerManager.selectedGun, true) ;
			}
		}
		
		/// <summary>
		/// The swap UI is updated only for the controlled-target player.
		/// </summary>
		private void _SetUI()
		{
			// 길드전 예외처리
			if (_data.gun.Owner.player.playerInfo.playerData.controlledTarget)
			{
				GunBase nextGun = _data.gun.Owner.gunManager.GetNextGun() ;
				if (null != nextGun)
				{
					GameManager.Instance.inGameUI.ChangeGun(nextGun) ;
					GameManager.Instance.inGameUI.SwapGunStart() ;
				}
			}
		}

		private void _StartHideReload()
		{
			_data.gun.gunController.StartHideReload() ;
		}

		private void _UpdateGun() {
			_data.gun.UpdateFrame(Time.deltaTime) ;
		}
		
		public override void OnEnter() 
		{			
			Debug.Log("[State]", ": Pack OnEnter");
			
			base.OnEnter();
			
			_InitStateData() ;
			

			_ResetGun() ;
			
			_SendPacket() ;

			_SetState() ;
			
			_StartAnimation();

			_StartHideReload() ;
		}
		
		public override void OnUpdate() {
		}
		
		/// <summary>
		/// Stopping the timer here keeps it from firing into a later state; a late animator
		/// callback is stopped by the active-state check in _OnPackGunCallBack.
		/// </summary>
		public override void OnExit() 
		{
			base.OnExit();

			_DisableCallback();
		}
	}
}
