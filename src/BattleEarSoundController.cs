using UnityEngine;
using Singleton;
using MAFIA;

/// <summary>
/// Plays the whizz of another player's bullet passing the user's head: a shot whose line comes
/// within hearDistance of the head plays a clip at the nearest point of that line.
/// </summary>
public class BattleEarSoundController : MonoBehaviour
{
	public AudioClip[] earClips;
	public float hearDistance = 1.5f;

	private Transform _playerHead;
	private AudioSource _audio;

	public void Prepare(Transform playerHead)
	{
		_playerHead = playerHead;
		gameObject.SetActive(true);
		_GetAudio();
	}

	public void Clear()
	{
		_playerHead = null;
		if (_audio != null)
			_audio.Stop();
	}

	public void PlayEarSound(Ray bulletRay)
	{
		if (_playerHead == null || earClips == null || earClips.Length == 0)
			return;

		Vector3 toHead = _playerHead.position - bulletRay.origin;
		float along = Vector3.Dot(toHead, bulletRay.direction);
		// A shot fired away from the head never passes it.
		if (along <= 0f)
			return;

		Vector3 nearest = bulletRay.origin + bulletRay.direction * along;
		if ((_playerHead.position - nearest).sqrMagnitude > hearDistance * hearDistance)
			return;

		AudioClip clip = earClips[Random.Range(0, earClips.Length)];
		if (clip == null)
			return;

		transform.position = nearest;
		AudioSource source = _GetAudio();
		source.clip = clip;
		source.Play();
	}

	AudioSource _GetAudio()
	{
		if (_audio == null)
		{
			_audio = GetComponent<AudioSource>();
			if (_audio == null)
				_audio = gameObject.AddComponent<AudioSource>();
			_audio.playOnAwake = false;
			Singleton<SoundManager>.Instance.SetGroup(SOUND_CATEGORY.gun_vol, ref _audio);
		}
		return _audio;
	}
}
