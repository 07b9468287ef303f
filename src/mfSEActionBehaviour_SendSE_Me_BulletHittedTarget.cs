/*
 * Counts gun hits reported to the owning gun and, when the count reaches a configured value, asks
 * the server to fire follow-up status effects. OnEnter resolves the owner's unit and gun. OnEnable
 * and OnDisable add and remove the RCV_HIT_GUN listener on that gun. Each accepted hit raises
 * hitCount, refreshes the icon counter and calls _CallNext, which sends every nextSEId entry whose
 * count equals hitCount in one StatusEffectFire packet, aimed through _SetTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class mfSEActionBehaviour_SendSE_Me_BulletHittedTarget : mfSEActionBehaviourBase
{
	// Stats Member
	private Unit _myUnit = null;
	private Unit _myTargetUnit = null;
	private GunBase _myTargetGun = null;
	private GunBase _myGun = null;
	/// <summary>
	/// Assigned only in _InitData, so the listener in _RegistCallbacks attaches only when OnEnter
	/// has already run before this component is enabled.
	/// </summary>
	private GunBase _OwnerGun = null;

	// Member Valuables
	public MAFIA.HittedTargetType targetType = MAFIA.HittedTargetType.SHOOTER;
	public List<mfSEActionBehaviour_SendSE_Me_BulletHittedTarget_Data> nextSEId = new List<mfSEActionBehaviour_SendSE_Me_BulletHittedTarget_Data>();	// 몇 번째 맞았는지, 

	// 내부에서 사용하는 변수
	private ObscuredInt hitCount = 0;

	private void OnEnable()
	{
		_RegistCallbacks();
	}


	private void OnDisable()
	{
		_UnregistCallbacks();
	}


	public override void OnEnter()
	{
		base.OnEnter();

		_InitData();
	}


	public override void OnUpdate(float dt)
	{
		base.OnUpdate( dt );
	}


	public override void OnExit()
	{
		base.OnExit();
		// Runs the same count lookup once more with the count reached so far, e.g. with entries
		// {1, 3} and three hits the count-3 entry is sent here as well.
		_CallNext();

		if( _OwnerSE.getIcon != null )
		{
			_OwnerSE.getIcon.SetCount( string.Empty );
		}
	}

	private void _RegistCallbacks()
	{
		if( _OwnerGun != null )
		{
			_OwnerGun.eventCallbackHandler.AddEvent( BATTLE_EVENT_TYPE.RCV_HIT_GUN,		_HitEventCallback );
		}
	}


	private void _UnregistCallbacks()
	{
		if( _OwnerGun != null )
		{
			_OwnerGun.eventCallbackHandler.EraseEvent( BATTLE_EVENT_TYPE.RCV_HIT_GUN,		_HitEventCallback );
		}
	}


	protected virtual void _InitData()
	{
		hitCount = 0;

		// 이 유닛의 정보
		_myUnit = BattleObject.GetUnit( _OwnerSE.OwnerSEHolder.OwnerBattleObject );

		if( _OwnerSE.getIcon != null )
		{
			_OwnerSE.getIcon.SetCount( string.Empty );
		}

		// _myGun stays null unless the owner object is itself a gun, so _GetMyGunId reports 0 for
		// any other owner.
		if( _OwnerSE.OwnerSEHolder.OwnerBattleObject.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN )
		{
			_myGun = BattleObject.GetGun( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
		}

		_OwnerGun = BattleObject.GetGun( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
	}

	/// <summary>
	/// Clears both targets first, so a type matching no branch leaves the unit and gun ids at 0; a
	/// car target is read through GetCar into the unit slot.
	/// </summary>
	private void _SetTarget( MAFIA.BATTLE_OBJECT_TYPE type )
	{
		_myTargetUnit = null;
		_myTargetGun = null;

		// 총인 경우에서 조회
		if( type == MAFIA.BATTLE_OBJECT_TYPE.GUN )
		{
			_myTargetUnit = BattleObject.GetShooter( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
			_myTargetGun = BattleObject.GetGun( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
		}
		// 유닛인 경우에서 조회
		else if( type == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER )
		{
			_myTargetUnit = BattleObject.GetShooter( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
		}
		// 차량인 경우에서 조회
		else if( type == MAFIA.BATTLE_OBJECT_TYPE.CAR )
		{
			_myTargetUnit = BattleObject.GetCar( _OwnerSE.OwnerSEHolder.OwnerBattleObject );
		}
	}


	private int _GetMyGunId()
	{
		if( _myGun != null )
		{
			return (int)_myGun.gunInfo.ID;
		}

		return 0;
	}


	private int _GetMyUnitId()
	{
		if( _myUnit != null )
		{
			return _myUnit.unitBaseInfo.nUnitId;
		}

		return 0;
	}


	private int _GetMyTargetUnitId()
	{
		if( _myTargetUnit != null )
		{
			return _myTargetUnit.unitBaseInfo.nUnitId;
		}

		return 0;
	}


	private int _GetMyTargetGunId()
	{
		if( _myTargetGun != null )
		{
			return (int)_myTargetGun.gunInfo.ID;
		}

		return 0;
	}


	/// <summary>
	/// A shooter passes for SHOOTER or PLAYER, a car for CAR or PLAYER, and every other object type
	/// fails.
	/// </summary>
	private bool _CheckTargetType( Unit unit )
	{
		switch( unit.GetBattleObjectType() )
		{
			case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
			{
				if( targetType == MAFIA.HittedTargetType.SHOOTER ||
				    targetType == MAFIA.HittedTargetType.PLAYER )
				{
					return true;
				}
			}
			break;

			case MAFIA.BATTLE_OBJECT_TYPE.CAR:
			{
				if( targetType == MAFIA.HittedTargetType.CAR ||
				    targetType == MAFIA.HittedTargetType.PLAYER )
				{
					return true;
				}
			}
			break;
		}

		return false;
	}


	/// <summary>
	/// The payload is a unit id; the hit is dropped if that id resolves to no unit or the owner has
	/// no unit. The target type test is made against the owner's own unit, not the one hit.
	/// </summary>
	private void _HitEventCallback( object value )
	{
		int unitId = System.Convert.ToInt32( value );

		Unit tmpUnit = Singleton< BattlePlayerManager >.Instance.GetUnit( unitId );

		if( tmpUnit == null ||
		    _myUnit == null )
		{
			return;
		}

		if( _CheckTargetType( _myUnit ) == true )
		{
			hitCount += 1;
			_CallNext();
		}

		if( _OwnerSE.getIcon != null )
		{
			if( hitCount < 0 )
			{
				_OwnerSE.getIcon.SetCount( string.Empty );
			}
			else
			{
				_OwnerSE.getIcon.SetCount( hitCount.ToString() );
			}
		}
	}


	protected void _CallNext()
	{
		// Only MANUAL and AUTO controllers send packets; any other controller type returns before
		// anything is built.
		if( controllerType != MAFIA.SKILL_CONTROLLER_TYPE.MANUAL &&
		    controllerType != MAFIA.SKILL_CONTROLLER_TYPE.AUTO )
		{
			return;
		}

		// 행동 전략이 없으면 리턴
		if( nextSEId.Count <= 0 )
		{
			return;
		}

		int count = hitCount;
		int castActionId = 0;
		MafiaPacket.StatusEffectTargetInfos sendSEInfos = new MafiaPacket.StatusEffectTargetInfos();
		MafiaPacket.StatusEffectTargetInfos tmpTarget = new MafiaPacket.StatusEffectTargetInfos();

		// Several entries may share a count and each match adds one target, e.g. entries {2, 2, 5}
		// at hitCount 2 give two targets.
		for( int i = 0; i < nextSEId.Count; i += 1 )
		{
			if( nextSEId[ i ].count == count )
			{
				castActionId = _GetNextSEId( nextSEId[ i ].castActionSlot );
				_SetTarget( nextSEId[ i ].myType );

				MafiaPacket.StatusEffectTarget target = new MafiaPacket.StatusEffectTarget();

				target.player_id = _myUnit.player.playerInfo.playerData.player_id;

				target.unit_id = _GetMyTargetUnitId();
				target.gun_idx = _GetMyTargetGunId();
				target.statueEffectId = castActionId;

				sendSEInfos.StatusEffectTarget_list.Add( target );
				sendSEInfos.unit_count_ = sendSEInfos.StatusEffectTarget_list.Count;
			}
		}

		// 보내는 곳이 있다면 서버로 보낸다.
		if( sendSEInfos.unit_count_ > 0 )
		{
			// tmpTarget is sent empty; the sender fields come from the owner's unit and gun, while
			// each target's ids come from _SetTarget.
			Singleton< BattleServerClient >.Instance.sendPacketHandler.StatusEffectFire( _myUnit.player.playerInfo.playerData.player_id, _GetMyUnitId(), _GetMyGunId(), (int)_OwnerSE.info.SEId, sendSEInfos, tmpTarget );
		}
	}
}
