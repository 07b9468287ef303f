/*
 * Sends status effects when a chosen battle event fires on the owner. _InitData picks the object
 * to listen on from the event's numeric range, and OnEnter subscribes only after that. On each
 * event, the target is the unit whose id the event carries, or the owner's own unit when
 * sendMyTarget is set or the id is not positive. One entry per nonzero next-SE id goes into a
 * single packet, with the owner as sender.
 */
using System;
using UnityEngine;
using Singleton;
using System.Collections.Generic;

using MafiaPacket;

/// <summary>
/// 事件触发时 施放SE给事件目标或自己
/// </summary>
public class mfSEActionBehaviour_SendSE_EventTarget : mfSEActionBehaviourBase {

	private const int GunEventMin = 100;
	private const int GunEventMax = 600;
	private const int UnitEventMin = 1000;
	private const int UnitEventMax = 2020;

	//type
	public BATTLE_EVENT_TYPE  targetType;
	//nextSEIDs
	public List<MAFIA.NEXT_SE_SLOT> nextSEIDs = new List<MAFIA.NEXT_SE_SLOT>();
	private BattleObject _OwnerObj;
	/// <summary>
	/// Sender identity, rewritten on each event but kept between events; its gun_idx is written
	/// only when the owner is a gun.
	/// </summary>
	private MafiaPacket.StatusEffectTarget SETarget = new MafiaPacket.StatusEffectTarget ();
	private int _oldTargetUnitId = -1;

	public bool sendMyTarget;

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
		if (_OwnerObj != null) {
			_OwnerObj.eventCallbackHandler.AddEvent(
				targetType, _HitEventCallback);
		}
	}

	private void _UnregistCallbacks () {
		if (_OwnerObj != null) {
			_OwnerObj.eventCallbackHandler.EraseEvent (
				targetType, _HitEventCallback);
		}
	}
	
	private void _InitData () {
		_OwnerObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
		int eventValue = (int)targetType;
		// Values 100 to 600 listen on the gun, 1000 to 2020 on the unit, and anything else, such
		// as 800, on the owner object itself.
		if (eventValue >= GunEventMin && eventValue <= GunEventMax) {
			_OwnerObj = BattleObject.GetGun (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
		} else if (eventValue >= UnitEventMin && eventValue <= UnitEventMax){
			_OwnerObj = BattleObject.GetUnit (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
		}
	}

	private void _HitEventCallback (object data) {
		// Event data is read as a float and truncated to an int id below, so 7.9 becomes unit 7.
		float hitterUnitId = Convert.ToSingle (data);
		if (controllerType != MAFIA.SKILL_CONTROLLER_TYPE.AUTO && controllerType != MAFIA.SKILL_CONTROLLER_TYPE.MANUAL) {
			return ;	
		}
		Unit hitterUnit;
		//select target
		if (sendMyTarget == false && hitterUnitId > 0) {
			hitterUnit = Singleton<BattlePlayerManager>.Instance.GetUnit((int)hitterUnitId);
		} else {
			//my self
			hitterUnit = BattleObject.GetUnit (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
		}
		// No packet is sent when the chosen target cannot be found.
		if (hitterUnit == null) {
			return ;
		}

		//find unit
		BattleObject tmpObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
		Unit unit = BattleObject.GetUnit (tmpObj);
		//set data
		if (tmpObj.GetBattleObjectType () == MAFIA.BATTLE_OBJECT_TYPE.GUN) {
			GunBase tmpGun = tmpObj as GunBase;
			SETarget.gun_idx = (int)tmpGun.gunInfo.ID;
		} 
		SETarget.player_id = unit.player.playerInfo.playerData.player_id;
		SETarget.unit_id = unit.unitBaseInfo.nUnitId;
		StatusEffectTargetInfos infos = new StatusEffectTargetInfos ();
		StatusEffectTargetInfos oldinfos = new StatusEffectTargetInfos ();

		for (int i = 0; i < nextSEIDs.Count; ++i) {
			
			int targetSEId = _GetNextSEId (nextSEIDs [i]);
			// Only zero ids are skipped; negative ids are still sent.
			if (targetSEId == 0) { continue; }
			
			StatusEffectTarget tmpInfo = new StatusEffectTarget ();
			// When the target is the owner's own unit, the entry reuses the sender's ids,
			// including its gun index; any other target gets gun index 0.
			if (SETarget.unit_id == hitterUnit.unitBaseInfo.nUnitId) {
				tmpInfo.player_id = SETarget.player_id;
				tmpInfo.unit_id = SETarget.unit_id;
				tmpInfo.gun_idx = SETarget.gun_idx;
				tmpInfo.statueEffectId = targetSEId;
			} else {
				tmpInfo.player_id = hitterUnit.player.playerInfo.playerData.player_id;
				tmpInfo.unit_id = hitterUnit.unitBaseInfo.nUnitId;
				tmpInfo.gun_idx = 0;
				tmpInfo.statueEffectId = targetSEId;
			}
			infos.StatusEffectTarget_list.Add (tmpInfo);			
		}
		infos.unit_count_ = infos.StatusEffectTarget_list.Count;
		Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire ( SETarget.player_id, SETarget.unit_id, SETarget.gun_idx, (int)_OwnerSE.info.SEId, infos, oldinfos );
	}

	#endregion BehaviourMethod
}
