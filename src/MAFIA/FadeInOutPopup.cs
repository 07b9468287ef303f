/*
 * Full-screen fade popup. On open, it tints a sprite with the requested colour and raises its
 * alpha toward 1 over fadeInTime using unscaled time, so the fade runs even when the time scale is
 * 0. After the fade in, it calls the done callback and, when autoClose is set, fades back out.
 * Close is overridden to fade out first, and the base close runs only when the fade out ends.
 */
using UnityEngine; 
using System;
using System.Collections;
using System.Collections.Generic;

namespace MAFIA
{
	public class FadeInOutPopup : PopupBase
	{
		public UISprite sprite;

		public float fadeInTime = 0.5f;
		public float fadeOutTime = 0.5f;

		private FadeInOutData _fadeInOutdata;

		/// <summary>
		/// Stops the fades started by name when the object is disabled.
		/// </summary>
		public void OnDisable()
		{
			StopCoroutine( "_FadeIn" );
			StopCoroutine( "_FadeOut" );
		}

		public override void OnOpenEnter( object data, Action callback )
		{
			// Open data must be a FadeInOutData, since the next line reads it.
			_fadeInOutdata = data as MAFIA.FadeInOutData;

			sprite.color = _fadeInOutdata.fadeColor;

			StartCoroutine( "_FadeIn" );

			base.OnOpenEnter( data, callback );
		}

		public override void Close()
		{
			StopCoroutine( _FadeIn() );
			StartCoroutine( _FadeOut() );
		}

		IEnumerator _FadeIn()
		{
			float time = 0.0f;

			// Runs until the time passes the duration, and the last pass clamps alpha to 1; for
			// example, 0.5 s at about 60 fps takes roughly 31 frames.
			while( time <= fadeInTime )
			{
				time += Time.unscaledDeltaTime;

				sprite.alpha = Mathf.Clamp01( time/fadeInTime ); 

				yield return null;
			}

			time = 0.0f;

			if( _fadeInOutdata.fadeInDoneCallback != null )	// 완료시 Callback
			{
				_fadeInOutdata.fadeInDoneCallback();
			}

			if( _fadeInOutdata.autoClose == true ) // 자동 Close
			{
				// Waits for the fade out, which ends by calling base.Close.
				yield return StartCoroutine( _FadeOut() );
			}
		}

		IEnumerator _FadeOut()
		{
			float time = 0.0f;

			while( time <= fadeOutTime )
			{
				time += Time.unscaledDeltaTime;

				sprite.alpha = 1.0f - Mathf.Clamp01( time/fadeOutTime ); 

				yield return null;
			}

			// base.Close() -> this.OnCloseNotDestroy() -> popupBase.OnCloseNotDestroy() -> this.Close() 로 재귀에 빠질수 있다.
			base.Close();
		}

		public override void OnCloseEnter()
		{
			base.OnCloseEnter();
		}
	}

	/// <summary>
	/// Settings for one fade: the colour, a callback after the fade in, and whether the popup then
	/// fades out on its own.
	/// </summary>
	public class FadeInOutData
	{
		// autoClose == true currently FadeIn action
		// autoClose == false currently FadeOut action
		public bool autoClose;
		public Color fadeColor = Color.black;
		public Action fadeInDoneCallback;
	}
}
