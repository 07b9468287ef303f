/*
 * Routes effect creation to a unit, found by id through BattlePlayerManager or passed in directly,
 * and then to that unit's effectManager. Either overload returns null when the unit is missing.
 */
using UnityEngine;
using Singleton;
using System.Collections.Generic;

public class FXCreator : Singleton<FXCreator>
{
	public List<mfObjectPoolElement> CreateEffect( uint unitId, BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab )
	{
		// The unsigned id is cast to int for the lookup.
		var unit = Singleton<BattlePlayerManager>.Instance.GetUnit( (int)unitId );
		if ( unit != null )
		{
			return CreateEffect( unit, positionType, prefab );
		}

		return null;
	}

	public List<mfObjectPoolElement> CreateEffect( Unit unit, BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab )
	{
		if ( unit != null )
		{
			var managerSet = unit.effectManager;
			return managerSet.CreateEffect( positionType, prefab );
		}

		return null;
	}
}
