using UnityEngine;

/// <summary>
/// A particle prefab with the sounds played beside it: startClip once, then soundClip looped.
/// </summary>
[System.Serializable]
public class ParticleObject
{
	public GameObject particle;
	public AudioClip soundClip;
	public AudioClip startClip;

	public ParticleObject(GameObject particle, AudioClip soundClip, AudioClip startClip)
	{
		this.particle = particle;
		this.soundClip = soundClip;
		this.startClip = startClip;
	}
}
