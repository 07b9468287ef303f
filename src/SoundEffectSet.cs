using System.Collections.Generic;
using UnityEngine;
using Singleton;
using MAFIA;

/// <summary>
/// Hit sounds by action and surface material. The prefab is loaded and pooled once; each pooled
/// copy plays one random clip of the matching entry where it was spawned.
/// </summary>
public class SoundEffectSet : MonoBehaviour
{
	[System.Serializable]
	public class SoundEffect
	{
		public EFFECT_ACTION_TYPE actionType;
		public MATERIAL_TYPE materialType;
		public AudioClip[] clips;
	}

	public List<SoundEffect> effects = new List<SoundEffect>();

	private static SoundEffectSet _prefab;
	private AudioSource _audio;

	public static SoundEffectSet PreparePrefab()
	{
		if (_prefab == null)
		{
			GameObject go = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(string.Empty, PathGetter.GetSoundEffectSetPath(), LoadedAssetType.Battle);
			if (go == null)
				return null;
			_prefab = go.GetComponent<SoundEffectSet>();
			if (_prefab == null)
				return null;
		}

		Singleton<mfObjectPoolManager>.Instance.CreatePool(_prefab.gameObject);
		return _prefab;
	}

	/// <summary>
	/// False when there is no clip for this action and material.
	/// </summary>
	public bool PlayEffect(EFFECT_ACTION_TYPE actionType, MATERIAL_TYPE materialType)
	{
		for (int i = 0; i < effects.Count; i++)
		{
			SoundEffect effect = effects[i];
			if (effect.actionType != actionType || effect.materialType != materialType)
				continue;

			if (effect.clips == null || effect.clips.Length == 0)
				return false;

			AudioClip clip = effect.clips[Random.Range(0, effect.clips.Length)];
			if (clip == null)
				return false;

			AudioSource source = _GetAudio();
			source.clip = clip;
			source.Play();
			return true;
		}
		return false;
	}

	AudioSource _GetAudio()
	{
		if (_audio == null)
		{
			_audio = GetComponent<AudioSource>();
			if (_audio == null)
				_audio = gameObject.AddComponent<AudioSource>();
			_audio.playOnAwake = false;
			Singleton<SoundManager>.Instance.SetGroup(SOUND_CATEGORY.effect_vol, ref _audio);
		}
		return _audio;
	}
}
