/*
 * Tweens a position between two fixed vectors, or between the positions of two transforms, and
 * adds an arc on y equal to the sine of an eased angle running from 0 to π, scaled by
 * addSinYRatio. In transform mode the endpoints are read on every update, so moving targets are
 * followed.
 */
using UnityEngine;

public class TweenVector3_Sin : TweenBase {

	bool transformMode = false;
	float addSinYRatio;

	Vector3 toValueStart;
	Vector3 toValueEnd;
	Transform toTransformStart;
	Transform toTransformEnd;
	Vector3 nowValue = Vector3.zero;

	public TweenVector3_Sin()
	{}


	public void Start(float time, Vector3 startVale, Vector3 targetVale, float addYRatio, LeanTweenType leanTweenType)
	{
		transformMode = false;
		addSinYRatio = addYRatio;
		toValueStart = startVale;
		toValueEnd = targetVale;

		_Start(time, leanTweenType);
	}

	public void Start(float time, Transform startTranform, Transform targetTranform, float addYRatio, LeanTweenType leanTweenType)
	{
		transformMode = true;
		addSinYRatio = addYRatio;
		toTransformStart = startTranform;
		toTransformEnd = targetTranform;

		_Start(time, leanTweenType);
	}
	public override void Update()
	{
		if (start == false)
			return;

		base.Update();
		float ratio = toTime != 0 ? (systemTime - startTime) / toTime : 1;
		
		if (ratio > 1)
		{
			ratio = 1;
		}

		if(!transformMode){
			nowValue.x = tweenFunction(toValueStart.x, toValueEnd.x, ratio);
			nowValue.y = tweenFunction(toValueStart.y, toValueEnd.y, ratio);
			nowValue.z = tweenFunction(toValueStart.z, toValueEnd.z, ratio);
		}
		else{
			nowValue.x = tweenFunction(toTransformStart.position.x, toTransformEnd.position.x, ratio);
			nowValue.y = tweenFunction(toTransformStart.position.y, toTransformEnd.position.y, ratio);
			nowValue.z = tweenFunction(toTransformStart.position.z, toTransformEnd.position.z, ratio);
		}

		// The angle runs from 0 to π, so the arc is zero at both ends and peaks midway; for
		// example, an angle of π/2 gives sin = 1 and a full addSinYRatio lift.
		float sinRadian = tweenFunction(0, Mathf.PI, ratio);

		if(ratio == 1){
			nowValue.y += 1 * addSinYRatio;
		}else{
			nowValue.y += (float)System.Math.Sin (sinRadian)* addSinYRatio;
		}

		// The end point set on arrival carries no arc offset.
		if (ratio >= 1)
		{
			if(!transformMode){
				nowValue = toValueEnd;
			}else{
				nowValue = toTransformEnd.position;
			}
			_Arrived();
		}
	}

	public Vector3 GetValue()
	{
		Update();
		return nowValue;
	}
}
