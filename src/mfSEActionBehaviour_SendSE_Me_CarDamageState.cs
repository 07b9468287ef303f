/*
 * Watches the owner's car for its damage-state events and, when one arrives, asks the server to
 * apply the status effects configured for that damage level. OnEnter caches the sender identity in
 * myInfo and registers one handler on the car for each event from CAR_DAMAGE_STATE01 through
 * CAR_DAMAGE_STATE03; OnExit removes the same handlers. The handler maps the event to a
 * DamagedLevel, gathers targets for every matching nextSEIDs entry through _GetTargetInfos, and
 * _SendStausEffect wraps them in one StatusEffectFire packet.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One rule: the damage level that triggers it and the slot holding the status effect to send.
/// </summary>
[System.Serializable]
public class mfSEActionBehaviour_SendSE_Me_CarDamageStateData
{
	public DamagedLevel damageLevel;
	public MAFIA.NEXT_SE_SLOT castActionSlot;
}

public class mfSEActionBehaviour_SendSE_Me_CarDamageState : mfSEActionBehaviourBase
{
	/// <summary>
	/// Selects who receives the effect: ME and NONE both resolve to the owner's own object,
	/// FRIENDLY and ENEMY to every matching object of that team.
	/// </summary>
	public enum Team
	{
		NONE		= 0,
		FRIENDLY	= 1,
		ENEMY		= 2,
		ME			= 3,
	}



	public List< mfSEActionBehaviour_SendSE_Me_CarDamageStateData > nextSEIDs = new List< mfSEActionBehaviour_SendSE_Me_CarDamageStateData >();

	public float everySeconds = 10f;
	public Team targetTeam;
	public MAFIA.STATUSEFFECT_TARGET targetType;

	private MafiaCar _OwnerCar = null;
	private Unit _OwnerUnit;
	/// <summary>
	/// Sender identity for every packet this behaviour sends; filled once in _Init.
	/// </summary>
	private MafiaPacket.StatusEffectTarget myInfo = new MafiaPacket.StatusEffectTarget();



	public override void OnEnter()
	{
		base.OnEnter();

		_Init();
	}


	public override void OnUpdate(float dt)
	{
		base.OnUpdate(dt);
	}


	public override void OnExit()
	{
		base.OnExit();

		_PostInit();
	}



	private void _Init()
	{
		BattleObject owner = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
		_OwnerUnit = BattleObject.GetUnit( owner );

		// gun_idx is set only when the owner object is a gun.
		if( owner.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN )
		{
			GunBase gun = owner as GunBase;
			myInfo.gun_idx = (int)gun.gunInfo.ID;
		}

		myInfo.player_id = _OwnerUnit.player.playerInfo.playerData.player_id;
		myInfo.unit_id = _OwnerUnit.unitBaseInfo.nUnitId;

		_OwnerCar = _OwnerUnit.player.GetCar();

		// The loop walks the enum by its integer values, so it covers every event declared between
		// CAR_DAMAGE_STATE01 and CAR_DAMAGE_STATE03 inclusive; _PostInit must walk the same range
		// to remove each handler.
		for( int i = (int)BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE01; i <= (int)BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03; ++i )
		{
			_OwnerCar.eventCallbackHandler.AddEvent( (BATTLE_EVENT_TYPE)i, _EventCarDamageState );
		}
	}


	private void _PostInit()
	{
		for( int i = (int)BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE01; i <= (int)BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03; ++i )
		{
			_OwnerCar.eventCallbackHandler.EraseEvent( (BATTLE_EVENT_TYPE)i, _EventCarDamageState );
		}
	}


	private void _EventCarDamageState( object damageState )
	{
		if( controllerType != MAFIA.SKILL_CONTROLLER_TYPE.AUTO &&
		    controllerType != MAFIA.SKILL_CONTROLLER_TYPE.MANUAL )
		{
			return;
		}

		// The payload is the event type as an integer; any value other than the three damage
		// states leaves the level at NonDamaged, which then matches only entries configured for
		// NonDamaged.
		int value = System.Convert.ToInt32( damageState );
		BATTLE_EVENT_TYPE type = (BATTLE_EVENT_TYPE)value;
		DamagedLevel level = DamagedLevel.NonDamaged;

		if( type == BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE01 )
		{
			level = DamagedLevel.Damaged1;
		}
		else if( type == BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE02 )
		{
			level = DamagedLevel.Damaged2;
		}
		else if( type == BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03 )
		{
			level = DamagedLevel.Damaged3;
		}

		List< MafiaPacket.StatusEffectTarget > targetList = new List< MafiaPacket.StatusEffectTarget >();
		int nextSEID = 0;

		// Each entry for this level adds its own targets, e.g. two Damaged2 entries with an ENEMY
		// team of three matching cars produce six targets.
		for( int i = 0; i < nextSEIDs.Count; ++i )
		{
			if( nextSEIDs[ i ].damageLevel == level )
			{
				nextSEID = _GetNextSEId( nextSEIDs[ i ].castActionSlot );
				targetList.AddRange( _GetTargetInfos( nextSEID ) );
			}
		}

		// The packet goes out even when no entry matched, carrying an empty target list.
		_SendStausEffect( targetList );
	}


	// TargetType에 따라 나의 타입 또는 주변 타입으로 패킷 리스트를 구해준다.
	private List< MafiaPacket.StatusEffectTarget > _GetTargetInfos( int sendSEID )
	{
		List< MafiaPacket.StatusEffectTarget > targetList = new List<MafiaPacket.StatusEffectTarget>();

		// A targetType outside SHOOTER, GUN and CAR leaves the type at NONE, which is passed on as
		// is.
		MAFIA.BATTLE_OBJECT_TYPE type = MAFIA.BATTLE_OBJECT_TYPE.NONE;
		MAFIA.BATTLE_TEAM team = MAFIA.BATTLE_TEAM.NONE;

		// BATTLE_OBJECT_TYPE의 타입으로 변경
		if( targetType == MAFIA.STATUSEFFECT_TARGET.SHOOTER )
		{
			type = MAFIA.BATTLE_OBJECT_TYPE.SHOOTER;
		}
		else if( targetType == MAFIA.STATUSEFFECT_TARGET.GUN )
		{
			type = MAFIA.BATTLE_OBJECT_TYPE.GUN;
		}
		else if( targetType == MAFIA.STATUSEFFECT_TARGET.CAR )
		{
			type = MAFIA.BATTLE_OBJECT_TYPE.CAR;
		}

		// BATTLE_TEAM 타입으로 변경
		if( targetTeam == Team.ENEMY )
		{
			team = MAFIA.BATTLE_TEAM.ENEMY;
		}
		else if( targetTeam == Team.FRIENDLY )
		{
			team = MAFIA.BATTLE_TEAM.FRIENDLY;
		}
		else if( targetTeam == Team.ME )
		{
			team = MAFIA.BATTLE_TEAM.NONE;
		}


		// targetTeam을 통해 BATTLE_OBJECT들을 list로 받아온다.
		List< BattleObject > battleObjectList = null;

		// With no team the only target is the owner's own object of the chosen type.
		if( team == MAFIA.BATTLE_TEAM.NONE )
		{
			battleObjectList = new List< BattleObject >();
			BattleObject tmp = BattleObject.GetBattleObject( _OwnerSE.OwnerSEHolder.OwnerBattleObject, type );
			battleObjectList.Add( tmp );
		}
		else
		{
			int teamNum = Singleton< BattlePlayerManager >.Instance.GetTeamNum( _OwnerUnit, team );
			battleObjectList = Singleton< BattlePlayerManager >.Instance.GetBattleObject( true, teamNum, type );
		}


		// list를 인원수만큼 패킷을 만든다.
		for( int i = 0; i < battleObjectList.Count; ++i )
		{
			MafiaPacket.StatusEffectTarget packetTarget = new MafiaPacket.StatusEffectTarget();

			// A gun target is credited to its owning unit and player and carries the gun id; any
			// other object sends gun_idx 0.
			if( battleObjectList[ i ].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN )
			{
				GunBase gun = BattleObject.GetGun( battleObjectList[ i ] );
				packetTarget.player_id = gun.Owner.player.playerInfo.playerData.player_id;
				packetTarget.unit_id = gun.Owner.unitBaseInfo.nUnitId;
				packetTarget.gun_idx = (int)gun.gunInfo.ID;
				packetTarget.statueEffectId = sendSEID;
			}
			else
			{
				Unit unit = BattleObject.GetUnit( battleObjectList[ i ] );
				packetTarget.player_id = unit.player.playerInfo.playerData.player_id;
				packetTarget.unit_id = unit.unitBaseInfo.nUnitId;
				packetTarget.gun_idx = 0;
				packetTarget.statueEffectId = sendSEID;
			}

			targetList.Add( packetTarget );
		}

		return targetList;
	}



	private void _SendStausEffect( List< MafiaPacket.StatusEffectTarget > targetlist )
	{
		MafiaPacket.StatusEffectTargetInfos targetInfo = new MafiaPacket.StatusEffectTargetInfos();
		MafiaPacket.StatusEffectTargetInfos tmpTarget = new MafiaPacket.StatusEffectTargetInfos();

		for( int i = 0; i < targetlist.Count; ++i )
		{
			targetInfo.StatusEffectTarget_list.Add( targetlist[ i ] );
		}

		targetInfo.unit_count_ = targetInfo.StatusEffectTarget_list.Count;

		Singleton< BattleServerClient >.Instance.sendPacketHandler.StatusEffectFire( myInfo.player_id, myInfo.unit_id, myInfo.gun_idx, (int)_OwnerSE.info.SEId, targetInfo, tmpTarget );
	}
}
