/*
 * Spawns the prefab once at effectPos, doing nothing unless both are assigned.
 */
using UnityEngine;

[System.Serializable]
public class PropEffectSet
{
    public Transform effectPos;
    public GameObject prefab;

    public void Effect()
    {
        if (effectPos != null && prefab != null)
        {
            Singleton<ParticleCreator>.Instance.CreateParticleOnce(prefab, effectPos);
        }
    }
}
