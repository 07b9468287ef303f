/*
 * Frame-driven float tween advanced by the caller through Update(dt) and eased by the LeanTween
 * curve chosen by TWEEN_TYPE. The single-value Start tweens from the current value. On finishing
 * it clears start and fires callBack once.
 */
using UnityEngine;

public class ToTweenValue
{
	float toTargetStart;
	float toTargetEnd;
	float nowValue;

	float targetTime;
	float nowTime;

	bool start;
	bool arrived;

	TWEEN_TYPE type;

	public System.Action callBack;
	public ToTweenValue()
	{}
	
	public void Start(float time, float targetVale, TWEEN_TYPE tweenType = TWEEN_TYPE.EASE_IN_OUT)
	{
		toTargetStart = nowValue;
		toTargetEnd = targetVale;
		targetTime = time;
		nowTime = 0;
		start = true;
		arrived = false;

		type = tweenType;
	}

	public void Start(float time, float startValue, float endVale, TWEEN_TYPE tweenType = TWEEN_TYPE.EASE_IN_OUT)
	{
		toTargetStart = startValue;
		toTargetEnd = endVale;
		targetTime = time;
		nowTime = 0;
		start = true;
		arrived = false;
		nowValue = startValue;

		type = tweenType;
	}

	public void Update(float dt)
	{
		if (start == false)
			return;

		// A zero or negative duration snaps to the end value and finishes on the first Update.
		if (targetTime <= 0) {
			nowValue = toTargetEnd;
			_Arrived ();
			return;
		}

		// Clamping makes the last step land exactly on ratio 1. Because nowTime grows only after
		// the value is evaluated, the tween finishes on the Update after time first passes the
		// target.
		if (nowTime > targetTime) {
			nowTime = targetTime;
		}
		
		float ratio = nowTime / targetTime;
		
		switch (type) {
		case TWEEN_TYPE.EASE_IN_OUT:
			nowValue = LeanTween.easeInOutSine (toTargetStart, toTargetEnd, ratio);
			break;
		case TWEEN_TYPE.EASE_IN_OUT_BOUNCE:
			nowValue = LeanTween.easeInOutBounce (toTargetStart, toTargetEnd, ratio);
			break;
		case TWEEN_TYPE.LINEAR:
			nowValue = LeanTween.linear (toTargetStart, toTargetEnd, ratio);
			break;
		}

		if (nowTime == targetTime)
		{
			_Arrived();
		}
		else 
		{
			nowTime += dt;
		}
	}

	public float GetValue()
	{
		return nowValue;
	}

	public bool Arrived()
	{
		return arrived;
	}

	void _Arrived()
	{
		targetTime = 0;
		nowTime = 0;
		arrived = true;
		start = false;

		if (callBack != null)
			callBack();
	}
}
