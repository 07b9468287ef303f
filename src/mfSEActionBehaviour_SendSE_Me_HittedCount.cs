/*
 * Counts gun hits taken by the owner's unit and, when the count equals a configured value, asks
 * the server to apply follow-up status effects to that same unit. OnEnter resolves the unit and
 * resets the count, and OnEnable and OnDisable add and remove the RCV_HITTED_BY_GUN listener. Each
 * accepted event updates the icon counter before _CallNext compares the count against nextSEId.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// One rule: the hit count that triggers it and the slot holding the status effect to send.
/// </summary>
[System.Serializable]
public class mfSEActionBehaviour_SendSE_Me_HittedCount_Data
{
	public int count;
	public MAFIA.NEXT_SE_SLOT castActionSlot;
}

public class mfSEActionBehaviour_SendSE_Me_HittedCount : mfSEActionBehaviourBase
{
	// Member Valuables
	public MAFIA.HittedTargetType targetType = MAFIA.HittedTargetType.SHOOTER;
	public List< mfSEActionBehaviour_SendSE_Me_HittedCount_Data > nextSEId = new List<mfSEActionBehaviour_SendSE_Me_HittedCount_Data>();	// 몇 번째 맞았는지,

	// private Member
	protected Unit _myUnit = null;
	protected int _oldTargetUnitId = -1;
	protected MafiaPacket.StatusEffectTargetInfos _oldTarget = null;

	// 내부에서 사용하는 변수
	protected ObscuredInt hitCount = 0;


	private void OnEnable()
	{
		// _myUnit is assigned only in _InitData, so the listener attaches only if OnEnter has run
		// before this enable.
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

		if( _OwnerSE.getIcon != null )
		{
			_OwnerSE.getIcon.SetCount( string.Empty );
		}
	}


	private void _RegistCallbacks()
	{
		if( _myUnit != null )
		{
			_myUnit.eventCallbackHandler.AddEvent( BATTLE_EVENT_TYPE.RCV_HITTED_BY_GUN,	_HitEventCallback );
		}
	}


	private void _UnregistCallbacks()
	{
		if( _myUnit != null )
		{
			_myUnit.eventCallbackHandler.EraseEvent( BATTLE_EVENT_TYPE.RCV_HITTED_BY_GUN,	_HitEventCallback );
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
	}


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


	private void _HitEventCallback( object value )
	{
		int unitId = System.Convert.ToInt32( value );

		Unit tmpUnit = Singleton< BattlePlayerManager >.Instance.GetUnit( unitId );

		// Events naming any unit other than the owner's are ignored, as are all events while the
		// owner unit is unknown.
		if( tmpUnit == null ||
		    _myUnit == null || tmpUnit.unitBaseInfo.nUnitId != _myUnit.unitBaseInfo.nUnitId )
		{
			return;
		}

		// The type test looks at the owner's unit: a shooter counts for SHOOTER or PLAYER, a car
		// for CAR or PLAYER.
		if( _CheckTargetType( _myUnit ) == true )
		{
			hitCount += 1;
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

		// _CallNext runs after every accepted event, even when the type test failed and the count
		// stayed the same.
		_CallNext();
	}


	protected virtual void _CallNext()
	{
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

		// -> mjBattleUnitInfo 에 StatusEffect 관련 변수를 두고 서버로부터 갱신 받는게 정석이겠으나, 서버 작업 시간 단축을 위해 여기서 처리함. 만약 문제 있을 경우 클라를 수정해줄 바람

		int count = hitCount;
		int castActionId = 0;
		MafiaPacket.StatusEffectTargetInfos sendSEInfos = new MafiaPacket.StatusEffectTargetInfos();
		MafiaPacket.StatusEffectTargetInfos tmpTarget = new MafiaPacket.StatusEffectTargetInfos();

		for( int i = 0; i < nextSEId.Count; i += 1 )
		{
			// Every entry with the current count adds a target, e.g. entries {3, 3} at the third
			// hit send two effects in one packet.
			if( nextSEId[ i ].count == count )
			{
				castActionId = _GetNextSEId( nextSEId[ i ].castActionSlot );

				MafiaPacket.StatusEffectTarget target = new MafiaPacket.StatusEffectTarget();

				// Targets are always the owner's own unit with gun_idx 0.
				target.player_id = _myUnit.player.playerInfo.playerData.player_id;
				target.unit_id = _myUnit.unitBaseInfo.nUnitId;
				target.gun_idx = 0;
				target.statueEffectId = castActionId;

				sendSEInfos.StatusEffectTarget_list.Add( target );
				sendSEInfos.unit_count_ = sendSEInfos.StatusEffectTarget_list.Count;
			}
		}

		// 보내는 곳이 있다면 서버로 보낸다.
		if( sendSEInfos.unit_count_ > 0 )
		{
			// tmpTarget goes out empty; the sender is the owner's unit with gun id 0.
			Singleton< BattleServerClient >.Instance.sendPacketHandler.StatusEffectFire( _myUnit.player.playerInfo.playerData.player_id, _myUnit.unitBaseInfo.nUnitId, 0, (int)_OwnerSE.info.SEId, sendSEInfos, tmpTarget );
		}
	}
}
