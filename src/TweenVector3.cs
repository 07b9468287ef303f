/*
 * Tweens a Vector3 by easing each axis separately with the base class's function at the same
 * ratio, then snaps to the exact end value when done.
 */
using UnityEngine;

public class TweenVector3 : TweenBase {

	Vector3 toValueStart;
	Vector3 toValueEnd;
	Vector3 nowValue = Vector3.zero;

	public TweenVector3()
	{}

	public void Start(float time, Vector3 startVale, Vector3 targetVale, LeanTweenType leanTweenType)
	{
		toValueStart = startVale;
		toValueEnd = targetVale;

		_Start(time, leanTweenType);
	}

	public override void Update()
	{
		if (start == false)
			return;

		base.Update();

		float ratio = toTime != 0 ? (Time.time - startTime) / toTime : 1;

		if (ratio > 1)
		{
			ratio = 1;
		}
		
		nowValue.x = tweenFunction(toValueStart.x, toValueEnd.x, ratio);
		nowValue.y = tweenFunction(toValueStart.y, toValueEnd.y, ratio);
		nowValue.z = tweenFunction(toValueStart.z, toValueEnd.z, ratio);

		if (ratio >= 1)
		{
			nowValue = toValueEnd;
			_Arrived();
		}
	}

	/// <summary>
	/// Advances the tween as a side effect, so each call moves it on; after arrival it keeps
	/// returning the last value.
	/// </summary>
	public Vector3 GetValue()
	{
		Update();
		return nowValue;
	}
}
