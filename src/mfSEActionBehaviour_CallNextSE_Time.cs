/*
 * Periodically fires status effects from the owning unit or gun at every battle object of a chosen
 * team and object type. OnEnter runs _Init first because it creates the ticker and fills myInfo
 * and _OwnerUnit, which the send path reads; it then fires once straight away. After that, the
 * ticker is advanced by OnUpdate and calls _SendStausEffect on each interval until OnExit stops
 * it. Each send puts one entry per positive next-SE id and per matching object into a single
 * StatusEffectFire packet.
 */
using MafiaPacket;
using Singleton;
using System.Collections.Generic;

public class mfSEActionBehaviour_CallNextSE_Time : mfSEActionBehaviourBase {

	public MAFIA.BATTLE_TEAM targetTeam;	

	public MAFIA.STATUSEFFECT_TARGET targetType;

	private MAFIA.mfTicker ticker;
	private Unit _OwnerUnit;
	//tick time
	public float everySeconds = 10.0f;	
	/// <summary>
	/// Sender identity for every packet; it is filled once in _Init and reused on each tick.
	/// </summary>
	private StatusEffectTarget myInfo = new StatusEffectTarget();

	public List<MAFIA.NEXT_SE_SLOT> nextSEIDs = new List<MAFIA.NEXT_SE_SLOT>();

	#region Overrides
	// Use this for initialization
	public override void OnEnter () {
		base.OnEnter ();
		_Init ();
		_SendStausEffect ();
	}

	public override void OnUpdate (float dt) {
		base.OnUpdate (dt);
		ticker.Update (dt);
	}

	public override void OnExit () {
		base.OnExit ();
		_PostInit ();
	}
	#endregion Overrides

	#region BehaviourMethod
	private void _Init () {
		if (ticker == null) {
			ticker = new MAFIA.mfTicker ();
		}
		// The interval is clamped to at least one second: 10 gives 10, while 0.5 or 1 both give 1.
		if (everySeconds > 1.0f) {
			ticker.Init (everySeconds);	
		}
		else {
			ticker.Init (1.0f);	
		}
		ticker.SetCallBack (_SendStausEffect);
		ticker.StartTimer ();

		BattleObject owner = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
		_OwnerUnit = BattleObject.GetUnit (owner);

		// gun_idx is set only when the owner is a gun; for any other owner, myInfo keeps whatever
		// gun_idx it already held.
		if (owner.GetBattleObjectType () == MAFIA.BATTLE_OBJECT_TYPE.GUN) {
			GunBase tmpGun = owner as GunBase;
			myInfo.gun_idx = (int)tmpGun.gunInfo.ID;
		} 
		myInfo.player_id = _OwnerUnit.player.playerInfo.playerData.player_id;
		myInfo.unit_id = _OwnerUnit.unitBaseInfo.nUnitId;
	}

	private void _PostInit () {
		ticker.StopTimer ();
	}

	private List<StatusEffectTarget> _GetTargetInfos () {
		

		List<StatusEffectTarget> infos = new List<StatusEffectTarget>();

		// Only SHOOTER, GUN and CAR map to an object type; any other target type passes NONE to
		// the lookup.
		MAFIA.BATTLE_OBJECT_TYPE targetBattleObjectType = MAFIA.BATTLE_OBJECT_TYPE.NONE;
		if (targetType == MAFIA.STATUSEFFECT_TARGET.SHOOTER) {
			targetBattleObjectType = MAFIA.BATTLE_OBJECT_TYPE.SHOOTER;	
		} else if (targetType == MAFIA.STATUSEFFECT_TARGET.GUN) {
			targetBattleObjectType = MAFIA.BATTLE_OBJECT_TYPE.GUN;
		} else if (targetType == MAFIA.STATUSEFFECT_TARGET.CAR) {
			targetBattleObjectType = MAFIA.BATTLE_OBJECT_TYPE.CAR;
		}

		int teamNum = Singleton<BattlePlayerManager>.Instance.GetTeamNum (_OwnerUnit, targetTeam);
		List<BattleObject> battleObjs = Singleton<BattlePlayerManager>.Instance.GetBattleObject (true, teamNum, targetBattleObjectType );

		// Entries are grouped by slot, then by object: two usable slots and three objects give six
		// entries. Slots whose id is zero or negative add nothing.
		for (int i = 0; i < nextSEIDs.Count; ++i) {
			int targetSEId = _GetNextSEId (nextSEIDs[i]);	
			if (targetSEId <= 0 ) { continue; }
			for (int j = 0; j < battleObjs.Count; ++j) {
				StatusEffectTarget tmpInfo = new StatusEffectTarget ();
				// A gun entry carries its owning unit's player and unit ids plus its gun index; a
				// unit entry uses gun index 0.
				if (battleObjs [j].GetBattleObjectType () == MAFIA.BATTLE_OBJECT_TYPE.GUN) {
					GunBase tmpGun = BattleObject.GetGun (battleObjs [j]);

					tmpInfo.player_id = tmpGun.Owner.player.playerInfo.playerData.player_id;
					tmpInfo.unit_id = tmpGun.Owner.unitBaseInfo.nUnitId;
					tmpInfo.gun_idx = (int)tmpGun.gunInfo.ID;
					tmpInfo.statueEffectId = targetSEId;
				} else {
					Unit tmpUnit = BattleObject.GetUnit (battleObjs [j]);
					tmpInfo.player_id = tmpUnit.player.playerInfo.playerData.player_id;
					tmpInfo.unit_id = tmpUnit.unitBaseInfo.nUnitId;
					tmpInfo.gun_idx = 0;
					tmpInfo.statueEffectId = targetSEId;
				}
				infos.Add (tmpInfo);
			}
		}	
		return infos;
	}

	private void _SendStausEffect() {
		//check if not auto or manual, then there wont be packets exchange mechanism to transmit
		if (controllerType != MAFIA.SKILL_CONTROLLER_TYPE.AUTO && controllerType != MAFIA.SKILL_CONTROLLER_TYPE.MANUAL) {
			return ;		
		}
		// The delete list stays empty, because this behaviour only casts.
		StatusEffectTargetInfos infos = new StatusEffectTargetInfos ();
		StatusEffectTargetInfos oldinfos = new StatusEffectTargetInfos ();

		List<StatusEffectTarget> effects = _GetTargetInfos();
		//sending
        for (int i = 0; i < effects.Count; ++i)
        {
            infos.StatusEffectTarget_list.Add(effects[i]);
        }
        // unit_count_ is set to the list length before sending.
        infos.unit_count_ = infos.StatusEffectTarget_list.Count;
		Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire ( myInfo.player_id, myInfo.unit_id , myInfo.gun_idx, (int)_OwnerSE.info.SEId, infos, oldinfos );
	}
	#endregion BehaviourMethod
}
