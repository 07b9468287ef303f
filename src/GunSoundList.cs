/*
 * Serializable entry pairing a sound type with its clips and an optional speaker, editable in the
 * Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class GunSoundList
{
	public enum SoundType
	{
		Fire,
		Reload,
		Drawing,
		Chambering
	}

	public GunSoundList.SoundType type;

	public AudioSource speaker;

	public AudioClip[] sounds;

	public AudioClip GetRandomSound()
	{
		// Picks uniformly among several clips; a single clip is returned directly.
		if (1 < sounds.Length)
		{
			return sounds[UnityEngine.Random.Range(0, sounds.Length)];
		}
		return sounds[0];
	}
}
