/*
 * Spawns pooled effect instances at the anchor transforms a battle object registers for each
 * position type. The anchors live in effectSetList. The public CreateEffect forwards to
 * _CreateEffect, which asks FindTransform for every anchor matching the type, spawns one instance
 * per anchor from the shared pool manager, and parents each instance to its anchor. When no anchor
 * matches, it falls back to one instance under this object. Callers get the spawned pool elements
 * back and must despawn them.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

[System.Serializable]
public class BattleObjectEffectPosisionSet
{
	[SerializeField]
	public BATTLE_EFFECT_POSITION_TYPE posionType;
	[SerializeField]
	public Transform transform;
}

public class BattleObjectEffectManager : MonoBehaviour
{
	[SerializeField]
	public List<BattleObjectEffectPosisionSet> effectSetList = new List<BattleObjectEffectPosisionSet>();

	void Awake()
	{
	}

	public GameObject CreateEffect( string EffectName )
	{
		GameObject loadedObj = null;

		return loadedObj;
	}

	public List<mfObjectPoolElement> CreateEffect( BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab )
	{
		return _CreateEffect( positionType, prefab );
	}

	private List<mfObjectPoolElement> _CreateEffect( BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab )
	{
		List<mfObjectPoolElement> loadedObj = new List<mfObjectPoolElement>();

		var result = FindTransform( positionType );
		if ( result != null )
		{
			for ( int i = 0; i < result.Count; ++i )
			{
				mfObjectPoolElement effect = Singleton<mfObjectPoolManager>.Instance.Spawn( prefab );
				if ( effect == null )
				{
					// A failed spawn is skipped, so the returned list can be shorter than the
					// number of matching anchors.
					continue;
				}

				loadedObj.Add( effect );

				var effectObj = effect.gameObject;
				// Passing false keeps the prefab's local offset relative to the anchor, so each
				// instance snaps onto its anchor; for example, two entries of one type yield two
				// instances, one under each transform.
				effectObj.transform.SetParent( result[i].transform, false );
			}
		}

		// Fallback when no anchor matches: one instance goes under this object, and SetParent's
		// default keeps the world position it was spawned at.
		if ( result.Count == 0 )
		{
			mfObjectPoolElement effect = Singleton<mfObjectPoolManager>.Instance.Spawn( prefab );
			if ( effect != null )
			{
				loadedObj.Add( effect );

				var effectObj = effect.gameObject;
				effectObj.transform.SetParent( this.transform );
			}
		}

		return loadedObj;
	}

	public List<BattleObjectEffectPosisionSet> FindTransform( BATTLE_EFFECT_POSITION_TYPE positionType )
	{
		var defaultEffectPosition = transform;
		// FindAll returns a new list, which is empty rather than null when nothing matches.
		return effectSetList.FindAll( ( BattleObjectEffectPosisionSet p ) => { return p.posionType == positionType; } );
	}
}
