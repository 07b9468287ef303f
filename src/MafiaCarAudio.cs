/*
 * Plays the engine clip on this object's AudioSource. Each frame, volume and pitch follow the
 * squared velocity of the car's tracker runner. SoundOff stops that tracking and fades the volume
 * out over real time.
 */
using UnityEngine;
using System.Collections;
using Singleton;

public class MafiaCarAudio : MonoBehaviour 
{
    private MafiaCar car;

	public AudioClip engine;
	private AudioSource engineAudio;

	public bool engineOn = true;
    public float enginePitchRatio = 0.0003f;
    public float enginePitchBaseVaule = 0.5f;

	#region UNITY CALLBACK
    void Start()
    {
        car = GetComponent<MafiaCar>();

        engineAudio = GetComponent<AudioSource>();
        Singleton<SoundManager>.Instance.SetGroup(MAFIA.SOUND_CATEGORY.effect_vol, ref engineAudio);
        engineAudio.clip = engine;
        engineAudio.Play();
    }

    void Update()
    {
        if (engineOn && engineAudio != null && car != null && car.tracker != null && car.tracker.runner != null)
        {
            // Squared speed keeps the sound cheap to compute: at speed 20, 400 × 0.0003 = 0.12,
            // which gives volume 0.62 and pitch 0.62.
            float carSpeed = car.tracker.runner.velocity.sqrMagnitude;
			carSpeed *= enginePitchRatio;

			engineAudio.volume = 0.5f + carSpeed;
			engineAudio.pitch = carSpeed + enginePitchBaseVaule;
        }
    }
	#endregion
	
	#region PUBLIC METHODS
	public void SoundOff(float targetTime)
	{
		// Cleared first so that Update stops overwriting the volume during the fade.
		engineOn = false;
		StartCoroutine(_SoundOff(targetTime));
	}
	#endregion

	#region PRIVATE METHODS
	IEnumerator _SoundOff(float targetTime)
	{
		// A zero duration mutes at once and avoids dividing by zero below.
		if (targetTime == 0.0f)
		{
			engineAudio.volume = 0.0f;
		}
		else
		{
			// Realtime ignores timeScale. With a target of 2 s, the volume is 0.5 after 1 s, and
			// the loop ends once now is clamped to the target.
			float start = Time.realtimeSinceStartup;
			while (true)
			{
				float now = Time.realtimeSinceStartup - start;
				if (now > targetTime)
				{
					now = targetTime;
				}

				engineAudio.volume = 1.0f - now / targetTime;
				if (now == targetTime)
				{
					break;
				}

				yield return null;
			}
		}
	}
	#endregion
}
