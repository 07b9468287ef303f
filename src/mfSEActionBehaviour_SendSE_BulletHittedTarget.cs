/*
 * Reacts to each RCV_HIT_GUN event on the owning gun by casting a status effect on the unit it
 * names. The unit must exist and be of the accepted type. Otherwise, when resetTarget is set, the
 * casts from the last send are sent back as a delete list and forgotten. For an accepted unit, the
 * first NextSE_Data whose condition SE the unit's player already has is used, with entry 0 as the
 * fallback. Each cast send replaces _oldTarget and each reset send clears it.
 */
using System;
using UnityEngine;
using Singleton;
using System.Collections.Generic;

using MafiaPacket;


/// <summary>
/// 子弹命中目标
/// </summary>
public class mfSEActionBehaviour_SendSE_BulletHittedTarget : mfSEActionBehaviourBase {
    //当目标更新时 是否要重置所对对方的SE（将以前目标的SE Delete 给他)
    public bool resetTarget = true;
	//check type
	public MAFIA.HittedTargetType targetType = MAFIA.HittedTargetType.SHOOTER;
	//nextSEId
	public List<NextSE_Data> nextSEId = new List<NextSE_Data>();
	//子弹对象
	private GunBase _OwnerGun;
	//旧目标任然发送 目标状态effect -999
	private StatusEffectTargetInfos _oldTarget;

	private int _oldTargetUnitId = -1;


	#region Overrides
	// Use this for initialization
	public override void OnEnter () {
		base.OnEnter ();
		_InitData ();
		_RegistCallbacks ();
	}

	public override void OnUpdate (float dt) {
		base.OnUpdate (dt);
	}

	public override void OnExit () {
		base.OnExit ();
		_UnregistCallbacks ();
	}

	#endregion Overrides
	
	
	#region BehaviourMethod
	private void _RegistCallbacks () {
		if (_OwnerGun != null) {
			_OwnerGun.eventCallbackHandler.AddEvent(
				BATTLE_EVENT_TYPE.RCV_HIT_GUN, _HitEventCallback);
		}
	}



	private void _UnregistCallbacks () {
		if (_OwnerGun != null) {
			_OwnerGun.eventCallbackHandler.EraseEvent (
				BATTLE_EVENT_TYPE.RCV_HIT_GUN, _HitEventCallback);
		}
	}

	private void _InitData () {
		// Registration depends on this lookup; with no gun, the behaviour never subscribes.
		_OwnerGun = BattleObject.GetGun (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
		if (_OwnerGun == null) {
			return ;	
		}
		
	}

	private bool _CheckTargetType ( Unit unit ) {
		MAFIA.BATTLE_OBJECT_TYPE type = unit.GetBattleObjectType ();
		switch (type) {
				case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
				// PLAYER accepts both shooters and cars; any other object type counts as a miss
				// and can trigger the reset.
				if (targetType == MAFIA.HittedTargetType.SHOOTER || targetType == MAFIA.HittedTargetType.PLAYER) {
						return true;	
					}
					break;
				case MAFIA.BATTLE_OBJECT_TYPE.CAR:
				if (targetType == MAFIA.HittedTargetType.CAR || targetType == MAFIA.HittedTargetType.PLAYER) {
						return true;	
					}
					break;
				default:
					break;
			}
		return false;
		
	}

	private void _HitEventCallback (object value) {
		if (controllerType != MAFIA.SKILL_CONTROLLER_TYPE.MANUAL && controllerType != MAFIA.SKILL_CONTROLLER_TYPE.AUTO) {
			return ;	
		}
		int hitUnitId =Convert.ToInt32(value) ;
		Unit unit= Singleton<BattlePlayerManager>.Instance.GetUnit(hitUnitId);
		//中断施加 如果是击中没捡到物体
		if (unit == null || _CheckTargetType(unit) == false) {
			if (resetTarget == true) {
				_sendOldTargetSE ();
			} 
			return ;	
		}

        //遍历 nextSEId 目标处于条件SE时施加对应SE
        for (int i = 0; i < nextSEId.Count; ++i)
        {
            int targetSEId = _GetNextSEId(nextSEId[i].conditionSlot);
            if (unit.OwnerPlayer.SEManager.IsIn((uint)targetSEId) == true)
            {
                _SendStausEffect(i, unit);
                return;
            }
        }
        
        _SendStausEffect (0, unit);
		
	}

	private void _sendOldTargetSE () {
		//send last target to -999
		if (_oldTarget == null || _oldTarget.unit_count_ <= 0) {
			return ;			
		} 

		// The cast list goes out empty; only the delete list carries the old entries, each still
		// holding the SE id it was cast with.
		StatusEffectTargetInfos infos = new StatusEffectTargetInfos ();
		StatusEffectTargetInfos oldinfos = new StatusEffectTargetInfos ();
		//append old SE
		if (_oldTarget != null && _oldTarget.unit_count_ > 0) {		
			//clear
			for ( int i = 0; i < _oldTarget.StatusEffectTarget_list.Count; ++i) {
				oldinfos.StatusEffectTarget_list.Add ( _oldTarget.StatusEffectTarget_list[i] );
			}
		}
		infos.unit_count_ = infos.StatusEffectTarget_list.Count;
		oldinfos.unit_count_ = oldinfos.StatusEffectTarget_list.Count;
		Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire ( _OwnerGun.Owner.player.playerInfo.playerData.player_id, _OwnerGun.Owner.unitBaseInfo.nUnitId, (int)_OwnerGun.gunInfo.ID, (int)_OwnerSE.info.SEId, infos, oldinfos );
		// Cleared after sending so the same entries are not sent for deletion twice.
		_oldTarget = null;
	}
	//发送 Status Effect
	private void _SendStausEffect ( int nextSEIdIndex, Unit targetUnit ) {
		//取得 要施加的NextSE
		NextSE_Data tIds = nextSEId [nextSEIdIndex];
		int nextSEIdByDelete = 0;
		int nextSEIdByCastAction = 0;

		if (tIds.deleteSlot != MAFIA.NEXT_SE_SLOT.NONE) {
			nextSEIdByDelete = _GetNextSEId (tIds.deleteSlot);
		}
		if (tIds.castActionSlot != MAFIA.NEXT_SE_SLOT.NONE) {
			nextSEIdByCastAction = _GetNextSEId (tIds.castActionSlot);
		}
		//发送
		if (nextSEIdByCastAction != 0) { 
			//施加
			
			StatusEffectTargetInfos infos = new StatusEffectTargetInfos ();
			StatusEffectTargetInfos oldinfos = new StatusEffectTargetInfos ();
			//target
			if ( nextSEIdByCastAction > 0) {
				StatusEffectTarget tmpInfo = new StatusEffectTarget ();
				tmpInfo.player_id = targetUnit.player.playerInfo.playerData.player_id;
				tmpInfo.unit_id = targetUnit.unitBaseInfo.nUnitId;
				tmpInfo.gun_idx = 0;
				tmpInfo.statueEffectId = nextSEIdByCastAction;
				
				infos.StatusEffectTarget_list.Add (tmpInfo);
				infos.unit_count_ = infos.StatusEffectTarget_list.Count;
			}
			
			//save old info
			if (nextSEIdByDelete != 0) {
				StatusEffectTarget tTargetInfo = new StatusEffectTarget ();
				tTargetInfo.player_id = targetUnit.player.playerInfo.playerData.player_id;
				tTargetInfo.unit_id = targetUnit.unitBaseInfo.nUnitId;
				tTargetInfo.gun_idx = 0;
				tTargetInfo.statueEffectId = nextSEIdByDelete;
				
				oldinfos.StatusEffectTarget_list.Add (tTargetInfo);
				oldinfos.unit_count_ = oldinfos.StatusEffectTarget_list.Count;
			}
			//save oldTarget
			_oldTarget = null;
			if ( infos.unit_count_ > 0) {
				_oldTarget = infos;
			}
			// _OwnerGun is non-null here, since the callback is registered only when the gun was
			// found.
			Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire ( _OwnerGun.Owner.player.playerInfo.playerData.player_id, _OwnerGun.Owner.unitBaseInfo.nUnitId, (int)_OwnerGun.gunInfo.ID, (int)_OwnerSE.info.SEId, infos, oldinfos );
		}
	}
	#endregion BehaviourMethod
}
