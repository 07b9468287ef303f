/*
 * Counts hits by the owning gun on one unit and, every hitCount accepted hits, may send a status
 * effect to that unit. OnEnter finds the gun before subscribing to its HIT_SHOOTER event; with no
 * gun, nothing is subscribed. Each send casts the cast-action SE on the target and lists
 * delete-slot SEs, plus the previous send's casts kept in _oldTarget, in the delete list.
 */
using System;
using UnityEngine;
using Singleton;
using MafiaPacket;

/// <summary>
/// Slots naming which next-SE ids to delete, to test as a condition and to cast.
/// </summary>
[Serializable]
public class NextSE_Data {
	//删除
	public MAFIA.NEXT_SE_SLOT deleteSlot;
	//条件
	public MAFIA.NEXT_SE_SLOT conditionSlot;
	//施加
	public MAFIA.NEXT_SE_SLOT castActionSlot;
}

/// <summary>
/// 子弹命中目标达到指定次数时 按概率给目标施加SE
/// </summary>
public class mfSEActionBehaviour_SendSE_BulletHitCountTarget : mfSEActionBehaviourBase {
	public bool canSEOverlap = true;
	//check type
	public MAFIA.HittedTargetType targetType = MAFIA.HittedTargetType.SHOOTER;
	//nextSEId
	public NextSE_Data nextSEId = new NextSE_Data();
	public int hitCount = 3;
	/// <summary>
	/// A roll of 100 always passes; a roll of 0 passes one time in a hundred.
	/// </summary>
	public float percent = 100;

	/// <summary>
	/// Cast list of the last send; its entries join the next send's delete list when that send has
	/// a delete id.
	/// </summary>
	MafiaPacket.StatusEffectTargetInfos _oldTarget;

	private GunBase _OwnerGun;
	private int _oldHittedTargetUnitId = -1;
	private int _hitCount;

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
				BATTLE_EVENT_TYPE.HIT_SHOOTER, _HitEventCallback, true);
		}
	}

	private void _UnregistCallbacks () {
		if (_OwnerGun != null) {
			_OwnerGun.eventCallbackHandler.EraseEvent (
				BATTLE_EVENT_TYPE.HIT_SHOOTER, _HitEventCallback);
		}
	}

	private void _InitData () {
		if (_OwnerSE != null) {
			if (canSEOverlap && _OwnerSE != null) {
				_OwnerSE.overlapRenewal = false;
			}
		}
		_OwnerGun = BattleObject.GetGun (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
		if (_OwnerGun == null) {
			return ;	
		}
	}

	private bool _CheckTargetType ( Unit unit ) {
		// A SHOOTER is accepted for SHOOTER or PLAYER, a CAR for CAR or PLAYER, and every other
		// object type is refused.
		MAFIA.BATTLE_OBJECT_TYPE type = unit.GetBattleObjectType ();
		switch (type) {
				case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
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
		//if unitHit changed
		if (hitUnitId > 0 && _oldHittedTargetUnitId != hitUnitId && _hitCount != 0) {
			//reset
			_oldHittedTargetUnitId = 0;
			_hitCount = 0;			
		} else {
			// A unit of the wrong type is neither counted nor reset, yet it still replaces the
			// remembered id.
			_oldHittedTargetUnitId = hitUnitId;
			Unit unit= Singleton<BattlePlayerManager>.Instance.GetUnit(hitUnitId);
			// A hit with no resolvable unit still counts toward the threshold, but nothing is sent
			// for it.
			if (unit == null || _CheckTargetType(unit)) {
				//unit null or unit type
				_hitCount ++;
				// The count restarts at the threshold whether or not a packet goes out.
				if (_hitCount >= hitCount) {
					if (unit != null && _CheckPercent ()) {
						_SendStausEffect ( unit );
					}
					_hitCount = 0;
				}
			}
		}
		
	}

	private bool _CheckPercent () {
		// With int arguments this returns a whole number from 0 to 99.
		float randomSeed = UnityEngine.Random.Range (0, 100);
		
		if (randomSeed <= percent) {
			return true;	
		}
		return false;
	}
	//发送 Status Effect
	private void _SendStausEffect (Unit targetUnit ) {
		//取得 要施加的NextSE
		int nextSEIdByDelete = 0;
		int nextSEIdByCastAction = 0;

		// A NONE slot leaves its id at 0. Nothing is sent unless the cast id is nonzero, and a
		// negative cast id sends an empty cast list.
		if (nextSEId.deleteSlot != MAFIA.NEXT_SE_SLOT.NONE) {
			nextSEIdByDelete = _GetNextSEId (nextSEId.deleteSlot);
		}
		if (nextSEId.castActionSlot != MAFIA.NEXT_SE_SLOT.NONE) {
			nextSEIdByCastAction = _GetNextSEId (nextSEId.castActionSlot);
		}
		if (nextSEIdByCastAction != 0) { 
			StatusEffectTargetInfos infos = new StatusEffectTargetInfos ();
			StatusEffectTargetInfos oldinfos = new StatusEffectTargetInfos ();
			if ( nextSEIdByCastAction > 0) {
				StatusEffectTarget tmpInfo = new StatusEffectTarget ();

				tmpInfo.player_id = targetUnit.player.playerInfo.playerData.player_id;
				tmpInfo.unit_id = targetUnit.unitBaseInfo.nUnitId;
				tmpInfo.gun_idx = 0;
				tmpInfo.statueEffectId = nextSEIdByCastAction;

				infos.StatusEffectTarget_list.Add (tmpInfo);
				infos.unit_count_ = infos.StatusEffectTarget_list.Count;
			}
			
			if (nextSEIdByDelete != 0) {
				StatusEffectTarget tTargetInfo = new StatusEffectTarget ();
				tTargetInfo.player_id = targetUnit.player.playerInfo.playerData.player_id;
				tTargetInfo.unit_id = targetUnit.unitBaseInfo.nUnitId;
				tTargetInfo.gun_idx = 0;
				tTargetInfo.statueEffectId = nextSEIdByDelete;
				
				oldinfos.StatusEffectTarget_list.Add (tTargetInfo);
				oldinfos.unit_count_ = oldinfos.StatusEffectTarget_list.Count;
				// Previous casts are appended only when this send has a delete id; otherwise they
				// are dropped when _oldTarget is replaced below.
				if (_oldTarget != null && _oldTarget.unit_count_ > 0) {
					//clear
					for ( int i = 0; i < _oldTarget.StatusEffectTarget_list.Count; ++i) {
						oldinfos.StatusEffectTarget_list.Add ( _oldTarget.StatusEffectTarget_list[i] );
					}
				}
			}
			//save oldTarget
			_oldTarget = null;
			if ( infos.unit_count_ > 0) {
				_oldTarget = infos;
			}
			// _OwnerGun is non-null here, because the callback is registered only when the gun was
			// found.
			Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire ( _OwnerGun.Owner.player.playerInfo.playerData.player_id, _OwnerGun.Owner.unitBaseInfo.nUnitId, (int)_OwnerGun.gunInfo.ID, (int)_OwnerSE.info.SEId, infos, oldinfos );
		}
	}
	#endregion BehaviourMethod
}
