using System;
using UnityEngine;

/// <summary>
/// A pooled copy. Despawn hands it back to its pool, or destroys it once the pool is gone.
/// </summary>
public class mfObjectPoolElement : MonoBehaviour
{
	[NonSerialized]
	public mfObjectPool pool;

	/// <summary>
	/// True from Spawn until Despawn.
	/// </summary>
	[NonSerialized]
	public bool spawnedFromPool;

	bool _despawnReserved;
	float _despawnTime;

	public void Despawn()
	{
		if (!spawnedFromPool)
		{
			return;
		}

		spawnedFromPool = false;
		_despawnReserved = false;
		if (pool == null)
		{
			Destroy(gameObject);
			return;
		}
		pool.Restore(this);
	}

	/// <summary>
	/// Despawns after delay seconds of game time; a later call replaces the time.
	/// </summary>
	public void Despawn(float delay)
	{
		if (!spawnedFromPool)
		{
			return;
		}

		if (delay <= 0f)
		{
			Despawn();
			return;
		}
		_despawnReserved = true;
		_despawnTime = Time.time + delay;
	}

	void Update()
	{
		if (_despawnReserved && Time.time >= _despawnTime)
		{
			Despawn();
		}
	}
}
