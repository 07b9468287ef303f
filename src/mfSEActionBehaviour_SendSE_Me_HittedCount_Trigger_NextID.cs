/*
 * Keeps a stack count for a status effect that rises each time the effect is overlapped, and fires
 * follow-up effects for that count when a custom trigger for its status effect group arrives.
 * OnEnable initialises data, registers the UNIT_SE_CUSTOM_TRIGGER listener on the owner's unit and
 * announces STATUSEFFECT_ENABLE_EVENT to the battle scene manager; OnDisable removes the listener
 * and announces STATUSEFFECT_DISABLE_EVENT. Overlap feeds _HitEventCallback, which raises hitCount
 * up to _maxCount, the largest configured count. _CallNext then sends every non-NONE slot of the
 * entries matching that count, naming the player who fired the trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



/// <summary>
/// One rule: the stack count that triggers it and up to two slots, each skipped when NONE.
/// </summary>
[System.Serializable]
public class mfSEActionBehaviour_SendSE_Me_HittedCount_Trigger_NextID_Data
{
	public int count;
	public MAFIA.NEXT_SE_SLOT castActionSlot1;
	public MAFIA.NEXT_SE_SLOT castActionSlot2;
}


public class mfSEActionBehaviour_SendSE_Me_HittedCount_Trigger_NextID : mfSEActionBehaviourBase
{

	/// <summary>
	/// When true, _InitData turns off overlapRenewal on the owning status effect.
	/// </summary>
	public bool canSEOverlap = true;
	public MAFIA.HittedTargetType targetType = MAFIA.HittedTargetType.SHOOTER;
	public List< mfSEActionBehaviour_SendSE_Me_HittedCount_Trigger_NextID_Data > nextSEId = new List<mfSEActionBehaviour_SendSE_Me_HittedCount_Trigger_NextID_Data>();	// 몇 번째 맞았는지,

	protected Unit _myUnit = null;
	
	// 내부에서 사용하는 변수
	protected ObscuredInt hitCount = 0;
	/// <summary>
	/// Largest count in nextSEId; it only grows, since _InitData and _HitEventCallback raise it but
	/// never reset it, and it caps hitCount.
	/// </summary>
	private int _maxCount;


	private void OnEnable()
	{
		// Runs before registration so _myUnit is resolved when the listener is added.
		_InitData();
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


	public void _CallNextCallback( object value	)
	{
		BATTLE_EVENT_TYPE_UNIT_SE_CUSTOM_TRIGGER_INFO next = value as BATTLE_EVENT_TYPE_UNIT_SE_CUSTOM_TRIGGER_INFO;
		
		// Only triggers aimed at this status effect's group fire, and only for MANUAL or AUTO
		// controllers.
		if( next.fireSEGroupID == _OwnerSE.info.StatusEffectGroupID )
		{
			if( controllerType == MAFIA.SKILL_CONTROLLER_TYPE.MANUAL ||
			    controllerType == MAFIA.SKILL_CONTROLLER_TYPE.AUTO )
			{
				_CallNext( next.firePlayerID );
			}
		}

	}

	private void _RegistCallbacks()
	{
		if ( _myUnit != null )
		{
			_myUnit.eventCallbackHandler.AddEvent( BATTLE_EVENT_TYPE.UNIT_SE_CUSTOM_TRIGGER,	_CallNextCallback );
		}
	
		Singleton< GameManager >.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.CallEvent( MAFIA.BATTLE_EVENT.STATUSEFFECT_ENABLE_EVENT , _OwnerSE);
	}


	private void _UnregistCallbacks()
	{
		if( _myUnit != null )
		{
			_myUnit.eventCallbackHandler.EraseEvent( BATTLE_EVENT_TYPE.UNIT_SE_CUSTOM_TRIGGER,	_CallNextCallback );
		}

		Singleton< GameManager >.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.CallEvent( MAFIA.BATTLE_EVENT.STATUSEFFECT_DISABLE_EVENT , _OwnerSE);
	}


	protected virtual void _InitData()
	{
		// 부모 자식관계인 경우 루트 SE의 마스터가 되어버려서, 부모에 대한 정보를 찾지 못한다.
		// 이를 해결하기 위해서 OverlapType을 무시하도록 한다.
		if( _OwnerSE != null && canSEOverlap == true )
		{
			_OwnerSE.overlapRenewal = false;
		}

		// The first application counts as one, e.g. with entries {2, 4} the first overlap gives 2,
		// the third gives 4, and later overlaps stay at 4.
		hitCount = 1;


		// 이 유닛의 정보
		_myUnit = BattleObject.GetUnit( _OwnerSE.OwnerSEHolder.OwnerBattleObject );

		if( _OwnerSE.getIcon != null )
		{
			_OwnerSE.getIcon.SetCount( string.Empty );
		}


		for( int i = 0; i < nextSEId.Count; ++i )
		{
			if( nextSEId[ i ].count > _maxCount )
			{
				_maxCount = nextSEId[ i ].count;
			}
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


	/// <summary>
	/// The float argument is not read. With an empty nextSEId, _maxCount stays at 0, so the first
	/// counted overlap clamps hitCount to 0.
	/// </summary>
	private void _HitEventCallback( float value )
	{
		if( _CheckTargetType( _myUnit ) == true )
		{
			hitCount += 1;

			for( int i = 0; i < nextSEId.Count; ++i )
			{
				if( nextSEId[ i ].count > _maxCount )
				{
					_maxCount = nextSEId[ i ].count;
				}
			}

			if( hitCount > _maxCount )
			{
				hitCount = _maxCount;
			}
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


	private void _HitEventCallback_player( object value	)
	{
	}


	protected virtual void _CallNext( int actorPlayerID )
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

		// Clamped again so a count above _maxCount still matches the highest entry.
		if (count > _maxCount) {
			count = _maxCount;
		}

		// tmpTarget carries the owner's unit with this status effect's own id, while sendSEInfos
		// carries the follow-up effects.
		MafiaPacket.StatusEffectTarget target1 = new MafiaPacket.StatusEffectTarget ();
		target1.player_id = _myUnit.player.playerInfo.playerData.player_id;
		target1.unit_id = _myUnit.unitBaseInfo.nUnitId;
		target1.gun_idx = 0;
		target1.statueEffectId = (int)_OwnerSE.info.SEId;

		tmpTarget.StatusEffectTarget_list.Add( target1 );
		tmpTarget.unit_count_ = tmpTarget.StatusEffectTarget_list.Count;

			
		// An entry with both slots set adds two targets, and entries sharing a count all
		// contribute.
		for( int i = 0; i < nextSEId.Count; i += 1 )
		{
			if( nextSEId[ i ].count == count )
			{
				//슬롯 1개
				if( nextSEId[ i ].castActionSlot1 != MAFIA.NEXT_SE_SLOT.NONE )
				{
					castActionId = _GetNextSEId( nextSEId[ i ].castActionSlot1 );

					MafiaPacket.StatusEffectTarget target2 = new MafiaPacket.StatusEffectTarget();

					target2.player_id = _myUnit.player.playerInfo.playerData.player_id;
					target2.unit_id = _myUnit.unitBaseInfo.nUnitId;
					target2.gun_idx = 0;
					target2.statueEffectId = castActionId;
	
					sendSEInfos.StatusEffectTarget_list.Add( target2 );
					sendSEInfos.unit_count_ = sendSEInfos.StatusEffectTarget_list.Count;
				}

				//슬롯 2개
				if( nextSEId[ i ].castActionSlot2 != MAFIA.NEXT_SE_SLOT.NONE )
				{
					castActionId = _GetNextSEId( nextSEId[ i ].castActionSlot2 );

					MafiaPacket.StatusEffectTarget target3 = new MafiaPacket.StatusEffectTarget();

					target3.player_id = _myUnit.player.playerInfo.playerData.player_id;
					target3.unit_id = _myUnit.unitBaseInfo.nUnitId;
					target3.gun_idx = 0;
					target3.statueEffectId = castActionId;
	
					sendSEInfos.StatusEffectTarget_list.Add( target3 );
					sendSEInfos.unit_count_ = sendSEInfos.StatusEffectTarget_list.Count;
				}
			}
		}

		//보내는 곳이 있다면 서버로 보낸다.
		if( sendSEInfos.unit_count_ > 0 )
		{
			// Unlike the other behaviours here, this call also passes actorPlayerID, the player
			// who fired the trigger.
			Singleton< BattleServerClient >.Instance.sendPacketHandler.StatusEffectFire( actorPlayerID, _myUnit.player.playerInfo.playerData.player_id, _myUnit.unitBaseInfo.nUnitId, 0, (int)_OwnerSE.info.SEId, sendSEInfos, tmpTarget );
		}
	}
	
	
	/// <summary>
	/// Each overlap of this status effect counts as one stack through _HitEventCallback.
	/// </summary>
	public override void Overlap()
	{
		_HitEventCallback(0.0f);
	}

	
}
