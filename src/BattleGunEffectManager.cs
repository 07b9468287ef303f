/*
 * Chooses hit effects from the pair of bullet material and target material. AttackedEffect holds
 * AttackedSet entries keyed by that pair, each with candidate prefabs. RandomFind looks up the
 * pair and returns one prefab, falling back to defaultAttackedEffect when no set matches or the
 * matching set's list is empty.
 */
using UnityEngine;
using Singleton;
using System.Collections.Generic;

[System.Serializable]
public class AttackedSet
{
	[SerializeField]
	public MAFIA.BULLET_MATERIAL_TYPE bulletMaterialType;
	[SerializeField]
	public MAFIA.MATERIAL_TYPE targetMaterialType;
	[SerializeField]
	public List<GameObject> effect = new List<GameObject>();

	/// <summary>
	/// Compares only the two material keys; the effect lists are ignored.
	/// </summary>
	public bool EqualData( AttackedSet data )
	{
		if ( this.bulletMaterialType == data.bulletMaterialType &&
		     this.targetMaterialType == data.targetMaterialType )
		{
			return true;
		}

		return false;
	}
}

// 유니크한 캐릭터의 스킬 사용시 이펙트 및
// 몬스터의 특정 스킬 사용시 표현되는 이펙트.등
// 건이나 샷건등 타입의 슈터의 이펙트를 관리.
public class BattleGunEffectManager : Singleton<BattleGunEffectManager>
{
	public GameObject defaultAttackedEffect;

	[SerializeField]
	public List<AttackedSet> AttackedEffect = new List<AttackedSet>();

	public void AddAttacked( AttackedSet item )
	{
		AttackedEffect.Add( item );
	}

	/// <summary>
	/// AttackedSet does not override equality, so Remove deletes by reference.
	/// </summary>
	public void DelAttacked( AttackedSet item )
	{
		AttackedEffect.Remove( item );
	}

	public AttackedSet Find( AttackedSet data )
	{
		// Find returns the first matching set, so a later entry with the same keys is never
		// reached.
		return AttackedEffect.Find( ( AttackedSet x ) => { return x.EqualData( data ); } );
	}

	public AttackedSet Find( MAFIA.BULLET_MATERIAL_TYPE bulletMaterialType, MAFIA.MATERIAL_TYPE targetMaterialType )
	{
		return AttackedEffect.Find( ( AttackedSet x ) => { if ( x.bulletMaterialType == bulletMaterialType && x.targetMaterialType == targetMaterialType ) return true; return false; } );
	}

	public GameObject RandomFind( MAFIA.BULLET_MATERIAL_TYPE bulletMaterialType, MAFIA.MATERIAL_TYPE targetMaterialType )
	{
		var result = Find( bulletMaterialType, targetMaterialType );

		if ( result == null || result.effect.Count == 0 )
		{
			return defaultAttackedEffect;
		}

		if ( result.effect.Count == 1 )
		{
			return result.effect[0];
		}

		// Random.Range with int arguments excludes the upper bound; with three prefabs the index
		// is 0, 1 or 2.
		int index = UnityEngine.Random.Range( 0, result.effect.Count );
		return result.effect[index];
	}
}
