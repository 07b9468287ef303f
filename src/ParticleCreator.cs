using UnityEngine;

/// <summary>
/// Plays a particle prefab once at a point, through the object pool, and returns it to the pool
/// when its longest particle system has run out.
/// </summary>
public class ParticleCreator : Singleton<ParticleCreator>
{
	public void CreateParticleOnce(GameObject prefab, Transform pivot)
	{
		mfObjectPoolElement element = Singleton<mfObjectPoolManager>.Instance.Spawn(prefab, pivot.position, pivot.rotation, prefab.transform.localScale);
		if (element == null)
		{
			return;
		}

		float lifeTime = 0f;
		ParticleSystem[] systems = element.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < systems.Length; ++i)
		{
			systems[i].Play();
			lifeTime = Mathf.Max(lifeTime, systems[i].startDelay + systems[i].duration + systems[i].startLifetime);
		}
		element.Despawn(lifeTime);
	}
}
