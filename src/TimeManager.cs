/*
 * Singleton that changes Unity's global Time settings (time scale, fixed step, maximum step and
 * maximum particle step) and restores them to the values captured in Awake. A time-scale change
 * can be instant or blended over real time by one coroutine stored in _ToTimeSacleCoroutine. Each
 * new blend, Init and ResetTimeScale stop the running blend first. Blends measure real time, so
 * they keep progressing even while the scale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Singleton;

public class TimeManager : Singleton<TimeManager> {

	float originTimeScale;
	float originFixedDeltaTime;

	float originMaximumDeltaTime;
	float originMaximumParticleDeltaTime;
	
	Coroutine _ToTimeSacleCoroutine;
	private void Awake()
	{
		originTimeScale = Time.timeScale;
		originFixedDeltaTime = Time.fixedDeltaTime;

		originMaximumDeltaTime = Time.maximumDeltaTime;
		originMaximumParticleDeltaTime = Time.maximumParticleDeltaTime;
	}

	public void Init()
	{
		if (_ToTimeSacleCoroutine != null)
			StopCoroutine(_ToTimeSacleCoroutine);

		Time.fixedDeltaTime = originFixedDeltaTime;
		// Also overwrites the remembered scale with 1, so a later ResetTimeScale restores 1 rather
		// than the value captured in Awake.
		Time.timeScale = originTimeScale = 1f;
	}

	public void SetTimeScale(float timeSacle)
	{
		// Does not stop a running blend, which overwrites this value on its next step.
		Time.timeScale = timeSacle;
	}

	/// <summary>
	/// Stops any blend already running; a duration of zero or less then sets the scale at once,
	/// otherwise a new blend starts.
	/// </summary>
	public void SetTimeScale(float toTimeSacle, float toTime)
	{
		if (_ToTimeSacleCoroutine != null)
			StopCoroutine(_ToTimeSacleCoroutine);

		if (toTime <= 0)
		{
			SetTimeScale(toTimeSacle);
			return;
		}

		_ToTimeSacleCoroutine = StartCoroutine(_ToTimeSacle(toTimeSacle, toTime));
	}

	IEnumerator _ToTimeSacle(float toTimeSacle, float toTime)
	{
		float startTime = Time.realtimeSinceStartup;
		float startTimeScale = Time.timeScale;
		while (true)
		{
			// Progress uses realtimeSinceStartup so it still advances at scale 0; for example,
			// 0.25 s into a 0.5 s blend gives r = 0.5, a scale halfway between start and target.
			float r = Time.realtimeSinceStartup - startTime;
			r /= toTime;

			if (r >= 1)
				r = 1;

			SetTimeScale(Mathf.Lerp(startTimeScale, toTimeSacle, r));

			if (r == 1)
				break;

			yield return null;
		}
	}

	public void ResetTimeScale()
	{
		if (_ToTimeSacleCoroutine != null)
		{
			StopCoroutine(_ToTimeSacleCoroutine);
			_ToTimeSacleCoroutine = null;
		}

		Time.timeScale = originTimeScale;
	}

	public void SetFixedTimeStep(float fixedDeltime)
	{
		Time.fixedDeltaTime = fixedDeltime;
	}

	public void ResetFixedTimeStep()
	{
		Time.fixedDeltaTime = originFixedDeltaTime;
	}

	public void ResetTime()
	{
		ResetTimeScale();
		ResetFixedTimeStep();
		ResetMaxiumAllowedTimestep();
		ResetMaximumParticleDeltaTime();
	}

	public void SetMaxiumAllowedTimestep(float maximumDeltaTime)
	{
		Time.maximumDeltaTime = maximumDeltaTime;
	}

	public void ResetMaxiumAllowedTimestep()
	{
		Time.maximumDeltaTime = originMaximumDeltaTime;
	}

	public void SetMaximumParticleDeltaTime(float maximumParticleDeltaTime)
	{
		Time.maximumParticleDeltaTime = maximumParticleDeltaTime;
	}

	public void ResetMaximumParticleDeltaTime()
	{
		Time.maximumParticleDeltaTime = originMaximumParticleDeltaTime;
	}

}
