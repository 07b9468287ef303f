/*
 * Unit state machines built on StateBase, where each state is a private coroutine named after the
 * STATE_UNIT value plus "_State". Create picks the state class from the battle object type and
 * parents it under the unit. Shooter and driver units start crouched, and car and gold-truck units
 * start idle. Every state coroutine here waits one frame and ends, so a state lasts until
 * something calls NextState.
 */
using UnityEngine;
using System.Collections;
using MafiaDebug;
using MAFIA;
using Debug = MafiaDebug.Debug;

public class UnitState : StateBase<STATE_UNIT>
{    
	public Unit Owner;
	public static UnitState Create(Unit owner, BATTLE_OBJECT_TYPE type)
	{
		GameObject newComp = new GameObject("state");
		UnitState newState = null;

		// Shooters and drivers share one class and cars and gold trucks another; any other type
		// logs an error.
		switch (type)
		{
			case BATTLE_OBJECT_TYPE.SHOOTER:
			case BATTLE_OBJECT_TYPE.DRIVER:
				newState = newComp.AddComponent<UnitShooterState>();
				break;
			case BATTLE_OBJECT_TYPE.CAR:
			case BATTLE_OBJECT_TYPE.GOLDTRUCK:
				newState = newComp.AddComponent<UnitCarState>();
				break;
			default:
				Debug.LogError("Cant create player state!!");
				break;
		}

		newState.Owner = owner;
		newState.transform.parent = owner.transform;
		return newState;
	}

	// base
	public override void InitState()
	{
		NextState(STATE_UNIT.DISABLE);
	}
}

public class UnitShooterState : UnitState
{
	Shooter OwnerShooter;
	public override void InitState()
	{
		OwnerShooter = Owner as Shooter;
		NextState(STATE_UNIT.CROUCH);
	}

	// base
	IEnumerator CROUCH_State()
	{
		yield return null;
	}

	IEnumerator STAND_State()
	{
		yield return null;
	}

	IEnumerator DIE_State()
	{
		yield return null;
	}

	IEnumerator SKILL_State()
	{
		yield return null;
	}

	IEnumerator BUSY_State()
	{
		yield return null;
	}

	IEnumerator ALL_State()
	{
		yield return null;
	}
}

public class UnitCarState : UnitState
{
	UnitCar OwnerUnit;
	public override void InitState()
	{
		OwnerUnit = Owner as UnitCar;
		NextState(STATE_UNIT.IDLE);
	}

	// base
	IEnumerator IDLE_State()
	{
		yield return null;
	}
	
	IEnumerator DIE_State()
	{
		yield return null;
	}

	IEnumerator SKILL_State()
	{
		yield return null;
	}

	IEnumerator BUSY_State()
	{
		yield return null;
	}

	IEnumerator ALL_State()
	{
		yield return null;
	}
}
