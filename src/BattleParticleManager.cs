using System.Collections.Generic;
using UnityEngine;
using MAFIA;

/// <summary>
/// The particles of one action (a gun hit, a tire running or drifting) on one surface material.
/// </summary>
[System.Serializable]
public class ParticleTable
{
	public EFFECT_ACTION_TYPE actionType;
	public MATERIAL_TYPE materialType;
	public List<ParticleObject> objs = new List<ParticleObject>();
}

/// <summary>
/// The battle's particle tables, set up in the inspector and indexed by Prepare when a battle
/// loads. A material without a table of its own uses the DEFAULT one.
/// </summary>
public class BattleParticleManager : Singleton<BattleParticleManager>
{
	public List<ParticleTable> particleTables = new List<ParticleTable>();

	Dictionary<EFFECT_ACTION_TYPE, Dictionary<MATERIAL_TYPE, ParticleTable>> _tables = new Dictionary<EFFECT_ACTION_TYPE, Dictionary<MATERIAL_TYPE, ParticleTable>>();

	public void Prepare()
	{
		_tables.Clear();
		for (int i = 0; i < particleTables.Count; ++i)
		{
			ParticleTable table = particleTables[i];
			if (table == null)
			{
				continue;
			}

			Dictionary<MATERIAL_TYPE, ParticleTable> byMaterial;
			if (!_tables.TryGetValue(table.actionType, out byMaterial))
			{
				byMaterial = new Dictionary<MATERIAL_TYPE, ParticleTable>();
				_tables.Add(table.actionType, byMaterial);
			}
			byMaterial[table.materialType] = table;
		}
	}

	public ParticleTable Get(EFFECT_ACTION_TYPE actionType, MATERIAL_TYPE materialType)
	{
		Dictionary<MATERIAL_TYPE, ParticleTable> byMaterial;
		if (!_tables.TryGetValue(actionType, out byMaterial))
		{
			return null;
		}

		ParticleTable table;
		if (byMaterial.TryGetValue(materialType, out table) || byMaterial.TryGetValue(MATERIAL_TYPE.DEFAULT, out table))
		{
			return table;
		}
		return null;
	}

	/// <summary>
	/// One of the table's particles, picked evenly; null when there is none.
	/// </summary>
	public ParticleObject GetRandom(EFFECT_ACTION_TYPE actionType, MATERIAL_TYPE materialType)
	{
		ParticleTable table = Get(actionType, materialType);
		if (table == null || table.objs == null || table.objs.Count == 0)
		{
			return null;
		}
		return table.objs[Random.Range(0, table.objs.Count)];
	}
}
