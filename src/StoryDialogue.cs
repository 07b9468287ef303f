/*
 * Shows a story text label that fades in, stays for a set duration, fades out and then despawns
 * through its pool element, if it has one. SetValue stores the timing and starts the fade
 * coroutine by name, so OnDisable can stop it by the same name.
 */
using UnityEngine;
using System.Collections;

public class StoryDialogue : MonoBehaviour
{
	public UILabel		label;

	private float		_duration;
	private float		_fadeInTime;
	private float		_fadeOutTime;

	public void OnDisable()
	{
		StopCoroutine ("_UpdateFadeInOut");
	}
    
	public void SetValue(float duration, float fadeIn, float fadeOut)
	{
		_duration = duration;
		_fadeInTime = fadeIn;
		_fadeOutTime = fadeOut;

		StartCoroutine ("_UpdateFadeInOut");
	}

	public void SetLabelValue(int width, int height, int fontSize, Color fontColor, string content)
	{
		label.width = width;
		label.height = height;
		label.fontSize = fontSize;
		label.color = fontColor;
		label.text = content;
	}
	
	private IEnumerator _UpdateFadeInOut()
	{
		float time = 0.0f;
		if( _fadeInTime > 0.0f )
		{
			while( time < _fadeInTime )
			{
				// Example: a 0.5 s fade-in at 0.25 s elapsed gives an alpha of 1 - 0.25 / 0.5 =
				// 0.5.
				label.alpha = 1.0f - Mathf.Clamp01(_fadeInTime - time) / _fadeInTime;
				time += Time.deltaTime;
				yield return null;
			}
			label.alpha = 1f;
		}
		
		// A non-positive duration leaves the label visible and skips both the fade-out and the
		// despawn.
		if( _duration <= 0f )
		{
			yield break;
		}
		
		yield return new WaitForSeconds(_duration);
		
		if( _fadeOutTime > 0.0f)
		{
			time = 0.0f;
			while( time < _fadeOutTime )
			{
				label.alpha = Mathf.Clamp01(_fadeOutTime - time) / _fadeOutTime;
				time += Time.deltaTime;
				yield return null;
			}
			label.alpha = 0f;
		}
		
		mfObjectPoolElement element = GetComponent<mfObjectPoolElement>();
		if( null != element )
		{
			element.Despawn();
		}
	}
}
