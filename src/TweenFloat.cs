using UnityEngine;

public class TweenFloat : TweenBase {

	float toValueStart;
	float toValueEnd;
	float nowValue;

	public TweenFloat()
	{}
	
	/// <summary>
	/// Time is in seconds of Time.time, which follows the time scale.
	/// </summary>
	public void Start(float time, float startValue, float endValue, LeanTweenType leanTweenType)
	{
		toValueStart = startValue;
		toValueEnd = endValue;

		_Start(time, leanTweenType);
	}

	public override void Update()
	{
		if (start == false)
			return;

		base.Update();

		// For example, 0.3 s into a 0.6 s tween gives ratio 0.5. A duration of zero gives
		// ratio 1.
		float ratio = toTime != 0 ? (systemTime - startTime) / toTime : 1;

		if (ratio > 1)
		{
			ratio = 1;
		}
		
		nowValue = tweenFunction(toValueStart, toValueEnd, ratio);

		if (ratio >= 1)
		{
			// Snaps to the exact end value, since ease curves such as back or elastic may not
			// finish exactly on it.
			nowValue = toValueEnd;
			_Arrived();
		}
	}

	/// <summary>
	/// Reading the value also advances the tween.
	/// </summary>
	public float GetValue()
	{
		Update();
		return nowValue;
	}
}
