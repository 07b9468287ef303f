/*
 * Holds spawn and despawn callbacks. Spawn always fires its callback. Despawn acts only when
 * bSpawnTarget is set, then clears the flag and both callbacks, so they must be assigned again.
 */
using UnityEngine;

public class PlayerSpawnEventController
{
	
	public bool bSpawnTarget = false;

	public System.Action spawnCallback;
	public System.Action deSpawnCallback;

	public void Spawn()
	{
		if(null != spawnCallback)
		{
			spawnCallback();
		}
	}
	public void Despawn()
	{
		if(!bSpawnTarget)
		{
			return;
		}

		if(null != deSpawnCallback)
		{
			deSpawnCallback();
		}

		Reset();
	}

	public void Reset()
	{
		bSpawnTarget = false;
		spawnCallback = null;
		deSpawnCallback = null;
	}
}
