/*
 * Plays a charge-up visual and a looping sound whose pitch follows a curve over the charge time.
 * StartCharging spawns effects at effectPosition through the target's effect manager and starts a
 * coroutine that sets the pitch each frame. EndCharging despawns those effects and clears
 * _playSound so that the coroutine stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleGunChargingEffect : MonoBehaviour
{ 
	[HideInInspector]
	public BattleObject target;
	public new AudioSource audio;

	public BATTLE_EFFECT_POSITION_TYPE effectPosition;
	public GameObject effectPrefab;

	public AudioClip chargingSoundClip;
	public AnimationCurve chargingSoundPitch;


	private bool _playSound;
	private float _soundPlayTime;
	private List<mfObjectPoolElement> effects;

	public void StartCharging()
	{
		_PlayEffect();

		StartCoroutine( _UpdateSound() );
	}

	public void EndCharging()
	{
		_EndEffect();
		_EndSound();
	}

	private void _PlayEffect()
	{
		if ( effectPrefab != null && target != null && target.effectManager != null )
		{
			effects = target.effectManager.CreateEffect( effectPosition , effectPrefab );
		}
	}

	private void _EndEffect()
	{
		if ( effects != null )
		{
			for ( int i = 0; i < effects.Count; ++i )
			{
				// Each spawned element goes back to its pool; clearing the list afterwards makes a
				// second EndCharging do nothing.
				effects[i].Despawn();
			}
		}
		effects = null;
	}
		
	private void _PlaySound()
	{
		_playSound = true;
		_soundPlayTime = 0f;

		if ( audio != null )
		{
			audio.clip = chargingSoundClip;
			audio.loop = true;

			audio.Play();
		}
	}

	private IEnumerator _UpdateSound()
	{
		_PlaySound();
		while ( _playSound )
		{
			// The time is in seconds since _PlaySound reset it; for example, half a second in, the
			// curve is read at 0.5. The loop exits at the first check after _EndSound.
			float pitch = chargingSoundPitch.Evaluate( _soundPlayTime );
			audio.pitch = pitch;

			yield return null;

			_soundPlayTime += Time.deltaTime;
		}
	}

	private void _EndSound()
	{
		_playSound = false;
		_soundPlayTime = 0f;

		if ( audio != null )
		{
			audio.Stop();
		}
	}
}
