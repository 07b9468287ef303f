/*
 * Groups several per-object effect managers so that one call reaches them all. CreateEffect asks
 * each non-null manager to spawn at the given position type and merges the spawned elements into
 * one list. GetPos collects every anchor transform registered for a type across all managers.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleObjectEffectManagerSet : MonoBehaviour
{
	public List<BattleObjectEffectManager> effectManager = new List<BattleObjectEffectManager>();

	public void AddManager( BattleObjectEffectManager manager )
	{
		if ( manager != null )
		{
			// Skips null managers and ones already present, so each manager appears once.
			if ( effectManager.Exists( ( BattleObjectEffectManager p ) => { return p == manager; } ) == false )
			{
				effectManager.Add( manager );
			}
		}
	}

	public List<mfObjectPoolElement> CreateEffect( BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab )
	{
		List<mfObjectPoolElement> result = new List<mfObjectPoolElement>();

		// A null prefab yields an empty list rather than null.
		if ( prefab != null && effectManager != null )
		{
			for ( int i = 0; i < effectManager.Count; ++i )
			{
				if ( effectManager[i] == null )
				{
					continue;
				}

				var effect = effectManager[i].CreateEffect( positionType, prefab );
				if ( effect != null )
				{
					for ( int j=0; j<effect.Count; ++j )
					{
						result.Add( effect[j] );
					}
				}
			}
		}

		return result;
	}

	public List<Transform> GetPos( BATTLE_EFFECT_POSITION_TYPE positionType )
	{
		List<Transform> result = new List<Transform>();

		for ( int i = 0; i < effectManager.Count; ++i )
		{
			var res = effectManager[i].FindTransform( positionType );
			if ( res != null )
			{
				for ( int j=0; j<res.Count; ++j )
				{
					result.Add( res[j].transform );
				}
			}
		}

		return result;
	}
}
