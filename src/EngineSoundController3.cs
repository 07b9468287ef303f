using UnityEngine;
using Singleton;
using MAFIA;

/// <summary>
/// A battle car's engine: the clip is picked by the car's sound index, and volume and pitch rise
/// with the squared speed of the car's runner, as in MafiaCarAudio.
/// </summary>
public class EngineSoundController3 : MonoBehaviour
{
	public AudioClip[] engineClips;
	public float baseVolume = 0.5f;
	public float basePitch = 0.5f;
	public float speedRatio = 0.0003f;

	private MafiaCar _car;
	private AudioSource _audio;

	public void Init(MafiaCar car, uint soundIdx)
	{
		_car = car;

		_audio = GetComponent<AudioSource>();
		if (_audio == null)
			_audio = gameObject.AddComponent<AudioSource>();
		Singleton<SoundManager>.Instance.SetGroup(SOUND_CATEGORY.effect_vol, ref _audio);

		if (engineClips != null && engineClips.Length > 0)
			_audio.clip = engineClips[soundIdx < engineClips.Length ? soundIdx : 0];
		_audio.loop = true;
		_audio.volume = baseVolume;
		_audio.pitch = basePitch;
		_audio.Play();
	}

	public void Stop()
	{
		if (_audio != null)
			_audio.Stop();
	}

	void Update()
	{
		if (_audio == null || !_audio.isPlaying || _car == null || _car.tracker == null || _car.tracker.runner == null)
			return;

		float speed = _car.tracker.runner.velocity.sqrMagnitude * speedRatio;
		_audio.volume = baseVolume + speed;
		_audio.pitch = basePitch + speed;
	}
}
