using System.Collections;
using UnityEngine;
using Singleton;
using MAFIA;

/// <summary>
/// Plays the background music named in the BGM table on one looping source. A zone plays the
/// entry named after the zone; a name without an entry or asset keeps the music that plays. Mute,
/// the volume-down of a popup and a fade-out all act on the source's volume.
/// </summary>
public class BGMManager : MonoBehaviour
{
	public float fadeOutTime = 1f;
	public float volumeDownRatio = 0.3f;

	private AudioSource _audio;
	private string _playingName;
	private float _volume = 1f;
	private float _fadeRatio = 1f;
	private bool _muted;
	private bool _volumeDown;

	void Awake()
	{
		_GetAudio();
	}

	void Start()
	{
		Singleton<SoundManager>.Instance.SetGroup(SOUND_CATEGORY.bgm_vol, ref _audio);
	}

	public void PlayBGM(GAME_ZONE_TYPE zone)
	{
		PlayMapBGM(zone.ToString());
	}

	public void PlayMapBGM(string bgmName)
	{
		if (string.IsNullOrEmpty(bgmName))
			return;

		AudioSource source = _GetAudio();
		if (bgmName == _playingName && source.isPlaying && _fadeRatio == 1f)
			return;

		if (CSVManager.Instance.bgmTable == null)
			return;

		MasterData.MasterBGMlData data = CSVManager.Instance.bgmTable.GetBGMData(bgmName);
		if (data == null)
			return;

		GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(data.BgmAssetBundleName, data.BgmPrefabName, LoadedAssetType.Maintain);
		AudioSource prefabSource = prefab != null ? prefab.GetComponent<AudioSource>() : null;
		if (prefabSource == null || prefabSource.clip == null)
			return;

		StopAllCoroutines();
		_fadeRatio = 1f;
		_playingName = bgmName;
		source.clip = prefabSource.clip;
		_ApplyVolume();
		source.Play();
	}

	public void Mute()
	{
		_muted = true;
		_ApplyVolume();
	}

	public void Unmute()
	{
		_muted = false;
		_ApplyVolume();
	}

	public void SetVolume(float volume)
	{
		_volume = volume;
		_ApplyVolume();
	}

	public void VolumeDown(bool down)
	{
		_volumeDown = down;
		_ApplyVolume();
	}

	public void FadeOutBGM()
	{
		if (!_GetAudio().isPlaying)
			return;

		StopAllCoroutines();
		StartCoroutine(_FadeOut());
	}

	IEnumerator _FadeOut()
	{
		// Real time, so the fade also ends while a loading screen stops the game time.
		float start = Time.realtimeSinceStartup;
		while (true)
		{
			float passed = Time.realtimeSinceStartup - start;
			if (passed >= fadeOutTime)
				break;

			_fadeRatio = 1f - passed / fadeOutTime;
			_ApplyVolume();
			yield return null;
		}

		_audio.Stop();
		_playingName = null;
		_fadeRatio = 1f;
		_ApplyVolume();
	}

	void _ApplyVolume()
	{
		AudioSource source = _GetAudio();
		if (_muted)
		{
			source.volume = 0f;
			return;
		}
		source.volume = _volume * (_volumeDown ? volumeDownRatio : 1f) * _fadeRatio;
	}

	AudioSource _GetAudio()
	{
		if (_audio == null)
		{
			_audio = GetComponent<AudioSource>();
			if (_audio == null)
				_audio = gameObject.AddComponent<AudioSource>();
			_audio.loop = true;
			_audio.playOnAwake = false;
		}
		return _audio;
	}
}
