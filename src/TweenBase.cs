/*
 * Shared base for time-based tweens. _Start stores the duration and maps the LeanTweenType to an
 * easing function. A subclass's Update calls the base Update, which stamps the start time on the
 * first update after starting, so progress counts from that update and not from the _Start call.
 * _Arrived clears the running flags and invokes callBack once, and Arrived reports completion.
 */
using UnityEngine;

public class TweenBase
{
	/// <summary>
	/// Easing signature matching LeanTween's static functions: start value, end value and progress
	/// ratio.
	/// </summary>
	protected delegate float tweenDelegate(float start, float end, float val);

	protected float toTime;
	protected float startTime;

	protected bool start;
	protected bool arrived;

	public System.Action callBack;

	protected tweenDelegate tweenFunction;
	/// <summary>
	/// Default curve, replaced on every _Start.
	/// </summary>
	protected LeanTweenType tweenType = LeanTweenType.easeInOutQuad;
	protected float systemTime;

	/// <summary>
	/// Separate from start: start means a tween is running, while started means its start time has
	/// been stamped.
	/// </summary>
	bool started;

	protected void _Start(float time, LeanTweenType leanTweenType)
	{
		toTime = time;
		start = true;
		// Reset so that a restarted tween restamps startTime on its next Update.
		started = false;
		arrived = false;
		tweenType = leanTweenType;

		_SetTweenFuntion();
	}
	
	protected virtual void _SetTweenFuntion()
	{
		// A LeanTweenType with no case here leaves tweenFunction as it was, which is null before
		// any successful mapping.
		switch (tweenType) {
		case LeanTweenType.linear:
			tweenFunction = LeanTween.linear;
			break;
		case LeanTweenType.easeOutQuad:
			tweenFunction = LeanTween.easeOutQuad;
			break;
		case LeanTweenType.easeInQuad:
			tweenFunction = LeanTween.easeInQuad;
			break;
		case LeanTweenType.easeInOutQuad:
			tweenFunction = LeanTween.easeInOutQuad;
			break;
		case LeanTweenType.easeInCubic:
			tweenFunction = LeanTween.easeInCubic;
			break;
		case LeanTweenType.easeOutCubic:
			tweenFunction = LeanTween.easeOutCubic;
			break;
		case LeanTweenType.easeInOutCubic:
			tweenFunction = LeanTween.easeInOutCubic;
			break;
		case LeanTweenType.easeInQuart:
			tweenFunction = LeanTween.easeInQuart;
			break;
		case LeanTweenType.easeOutQuart:
			tweenFunction = LeanTween.easeOutQuart;
			break;
		case LeanTweenType.easeInOutQuart:
			tweenFunction = LeanTween.easeInOutQuart;
			break;
		case LeanTweenType.easeInQuint:
			tweenFunction = LeanTween.easeInQuint;
			break;
		case LeanTweenType.easeOutQuint:
			tweenFunction = LeanTween.easeOutQuint;
			break;
		case LeanTweenType.easeInOutQuint:
			tweenFunction = LeanTween.easeInOutQuint;
			break;
		case LeanTweenType.easeInSine:
			tweenFunction = LeanTween.easeInSine;
			break;
		case LeanTweenType.easeOutSine:
			tweenFunction = LeanTween.easeOutSine;
			break;
		case LeanTweenType.easeInOutSine:
			tweenFunction = LeanTween.easeInOutSine;
			break;
		case LeanTweenType.easeInExpo:
			tweenFunction = LeanTween.easeInExpo;
			break;
		case LeanTweenType.easeOutExpo:
			tweenFunction = LeanTween.easeOutExpo;
			break;
		case LeanTweenType.easeInOutExpo:
			tweenFunction = LeanTween.easeInOutExpo;
			break;
		case LeanTweenType.easeInCirc:
			tweenFunction = LeanTween.easeInCirc;
			break;
		case LeanTweenType.easeOutCirc:
			tweenFunction = LeanTween.easeOutCirc;
			break;
		case LeanTweenType.easeInOutCirc:
			tweenFunction = LeanTween.easeInOutCirc;
			break;
		case LeanTweenType.easeInBounce:
			tweenFunction = LeanTween.easeInBounce;
			break;
		case LeanTweenType.easeOutBounce:
			tweenFunction = LeanTween.easeOutBounce;
			break;
		case LeanTweenType.easeInOutBounce:
			tweenFunction = LeanTween.easeInOutBounce;
			break;
		case LeanTweenType.easeInBack:
			tweenFunction = LeanTween.easeInBack;
			break;
		case LeanTweenType.easeOutBack:
			tweenFunction = LeanTween.easeOutBack;
			break;
		case LeanTweenType.easeInOutBack:
			tweenFunction = LeanTween.easeInOutBack;
			break;
		case LeanTweenType.easeInElastic:
			tweenFunction = LeanTween.easeInElastic;
			break;
		case LeanTweenType.easeOutElastic:
			tweenFunction = LeanTween.easeOutElastic;
			break;
		case LeanTweenType.easeInOutElastic:
			tweenFunction = LeanTween.easeInOutElastic;
			break;
		}
	}

	public virtual void Update()
	{
		// Time.time is scaled game time, so these tweens slow down or pause with the time scale.
		systemTime = Time.time;

		if (!started)
		{
			started = true;
			startTime = systemTime;
		}
	}

	public bool Arrived()
	{
		return arrived;
	}
	
	protected void _Arrived()
	{
		started = false;
		start = false;
		arrived = true;

		// callBack runs after the flags are cleared, so it may start a new tween.
		if (callBack != null)
			callBack();
	}
}
