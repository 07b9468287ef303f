/*
 * Player state machines built on StateBase. NextState(value) stops the running coroutines and
 * starts, by reflection, the private method named after the value plus "_State", so each
 * IEnumerator below is one state. Create always adds a UserPlayerState, never a MinionPlayerState.
 * Both kinds begin in DISABLE, pick a tracker behaviour from the owner's data, then settle in
 * PLAY.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 사용하지 않음
/// </summary>
public class PlayerState : StateBase<STATE_PAYER>
{
	public MAFIA.Player Owner;
	/// <summary>
	/// Nothing here starts the machine, because StateBase calls InitState only when the component
	/// is re-enabled after a disable; the caller must invoke InitState to reach DISABLE.
	/// </summary>
	public static PlayerState Create(MAFIA.Player owner)
	{
		GameObject newComp = new GameObject("state");
		PlayerState newState = null;
        
        newState = newComp.AddComponent<UserPlayerState>();
		newState.Owner = owner;
		
		newState.transform.parent = owner.transform;
		return newState;
	}

	// base
	public override void InitState()
	{
		NextState(STATE_PAYER.DISABLE);
	}
}

/// <summary>
/// 사용하지 않음
/// </summary>
public class UserPlayerState : PlayerState
{
	// base
	public override void InitState()
	{
		NextState(STATE_PAYER.DISABLE);
	}

	// state
	IEnumerator DISABLE_State()
	{
		// After one frame, a controlled target gets PATH movement and any other owner gets SQUID,
		// then the machine moves to PLAY.
		yield return null;

		// Init
		if (Owner.playerInfo.playerData.controlledTarget)
		{
			Owner.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.PATH);
		}
		else 
		{
			Owner.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID);
		}

		NextState(STATE_PAYER.PLAY);
	}

	IEnumerator SPAWN_State()
	{
		yield return null;
		NextState(STATE_PAYER.PLAY);
	}

	// 테스트 상
	IEnumerator PLAY_State()
	{
		yield return null;
	}

	IEnumerator DIE_State()
	{
		yield return null;
	}

    // 모든 유닛이 퇴각하거나 회오리바람이 들어온다.
	
	IEnumerator WAVE_State()
	{
		Owner.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID);
        while (true)
        {
            // The loop ends as soon as IsArrived reports false; while it reports true, the state
            // waits frame by frame.
            if (!Owner.tracker.runner.IsArrived())
                break;
            yield return null;
        }
		NextState(STATE_PAYER.PLAY);
    }
}

/// <summary>
/// 사용하지 않음
/// </summary>
public class MinionPlayerState : PlayerState
{
	// base
	public override void InitState()
	{
		NextState(STATE_PAYER.DISABLE);
	}

	// state
	IEnumerator DISABLE_State()
	{
		yield return null;
		// Enemy-team players pass through SPAWN before PLAY; every other team goes straight to
		// PLAY.
		if (Owner.playerInfo.playerData.team == MAFIA.BATTLE_TEAM.ENEMY)
		{
			NextState(STATE_PAYER.SPAWN);
		}
		else
		{
			NextState(STATE_PAYER.PLAY);
		}
	}

	IEnumerator SPAWN_State()
	{
		Owner.tracker.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID);

		while (true)
		{
			// 히어로가 무브 상태가 되면 탈출한다.
			if (Owner.tracker.trackMoveType == MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID)
				break;

			yield return null;
		}

		NextState(STATE_PAYER.PLAY);
	}

	// 테스트 상
	IEnumerator PLAY_State()
	{
		yield return null;
	}

	IEnumerator DIE_State()
	{
		yield return null;
	}
}
