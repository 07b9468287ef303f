/*
 * Animates an experience bar whose value holds level and progress as one number, the level plus a
 * fraction. The public SetValue either jumps straight to the value or starts a coroutine. That
 * coroutine waits delayTime, lerps from the last shown value over duration, then settles on the
 * target and runs the callback. The private SetValue splits the number back into a level label, a
 * percent label and the bar fill.
 */
using UnityEngine;
using System.Collections;

public class UIExpBarAnimation : MonoBehaviour 
{
	public UILabel		labelLevel;
	public UILabel		labelExpValue;
	public UIProgressBar progressBar;

	public float		duration = 1.0f;
	public float		delayTime = 1.0f;

	private uint		_fromLevel;
	private uint		_toLevel;
	private float		_fromValue;
	private float		_toValue;
	private float		_animationStartTime;
	private float		_animationEndTime;
	private float		_passedTime;
	private float		_ratio;
	private System.Action	animationCallBack;


	public void SetValue(uint level, float value, bool doAnimation, System.Action callBack = null)
	{
		if(doAnimation == true)
		{
			_animationStartTime = Time.time + delayTime;
			_animationEndTime = _animationStartTime + duration;
			_toLevel = level;
			// The target is level plus fraction, so level 3 at 0.25 becomes 3.25 and the lerp can
			// cross level boundaries.
			_toValue = value + _toLevel;
			_passedTime = 0f;
			animationCallBack = callBack;
			StopAllCoroutines();
			StartCoroutine(AnimatingLabel());
		}
		else
		{
			_fromLevel = _toLevel = level;
			_fromValue = _toValue = value + _fromLevel;
			
			SetValue(_fromValue);
		}
	}

	IEnumerator AnimatingLabel()
	{
		while(true)
		{
			if(_toValue != _fromValue)
			{
				if(Time.time > _animationEndTime)
				{
					_fromValue = _toValue;
					_fromLevel = _toLevel;
					SetValue(_fromValue);
					break;
				}

				if(Time.time >= _animationStartTime)
				{
					_passedTime += Time.deltaTime;
					_ratio = Mathf.Clamp01(_passedTime / duration);

					float	currentValue = Mathf.Lerp(_fromValue, _toValue, _ratio);

					SetValue(currentValue);
				}
			}
			else
			{
				while(Time.time < _animationEndTime)
				{
					yield return null;
				}

				break;
			}
			yield return null;
		}

		if(animationCallBack != null)
		{
			animationCallBack();
			animationCallBack = null;
		}
	}

	void SetValue(float value)
	{
		uint level = (uint)(value);
		// E.g. 3.25 gives level 3 and 0.25, shown as 25.00%.
		value -= level;
		labelExpValue.text = value.ToString("P2");
		labelLevel.text = DefsString.ToLevelString(level);
		progressBar.value = value;
	}
}
