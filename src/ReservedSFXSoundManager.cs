using System.Collections.Generic;
using UnityEngine;
using Singleton;
using MAFIA;
using CustomSound;

/// <summary>
/// Plays effect clips on a chain of sources so they overlap, and voices on one source so a new
/// voice cuts the last one. The jukebox holds the clips played by type.
/// </summary>
public class ReservedSFXSoundManager : MonoBehaviour
{
	public int effectChainCount = 5;
	public List<JukeBoxElement> jukeBox = new List<JukeBoxElement>();

	private CircularAudioSourceList _effectSources = new CircularAudioSourceList();
	private AudioSource _voiceSource;

	void Awake()
	{
		_effectSources.Init(gameObject, effectChainCount);
		_voiceSource = gameObject.AddComponent<AudioSource>();
		_voiceSource.playOnAwake = false;
	}

	void Start()
	{
		SoundManager soundManager = Singleton<SoundManager>.Instance;
		for (int i = 0; i < _effectSources.audioSourceList.size; i++)
		{
			AudioSource source = _effectSources.audioSourceList[i];
			soundManager.SetGroup(SOUND_CATEGORY.sfx_vol, ref source);
		}
		soundManager.SetGroup(SOUND_CATEGORY.voice_vol, ref _voiceSource);
	}

	public void PlayEffect(AudioClip clip)
	{
		if (clip == null)
			return;

		_effectSources.PlayClip(clip);
	}

	public void PlayVoice(AudioClip clip)
	{
		if (clip == null)
			return;

		_voiceSource.Stop();
		_voiceSource.clip = clip;
		_voiceSource.Play();
	}

	public void PlayResevedClip(JukeBoxType type)
	{
		for (int i = 0; i < jukeBox.Count; i++)
		{
			if (jukeBox[i].type == type)
			{
				PlayEffect(jukeBox[i].clip);
				return;
			}
		}
	}
}
