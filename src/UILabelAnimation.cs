/*
 * Counts a label from one whole number to another over duration seconds, after a delayTime wait,
 * formatting with group separators. A coroutine started in OnEnable polls every frame, while
 * SetValue only records the target and the timing. So the label moves only while the object is
 * enabled, and disabling stops the loop. When the end time passes, the label snaps to the target
 * and the optional callback runs once.
 */
using System;
using System.Collections;
using UnityEngine;
using MafiaDebug;
public class UILabelAnimation : MonoBehaviour
{
    public UILabel label;

    public float duration = 1;
    public float delayTime = 1f;

    private long _fromValue;
    private long _toValue;

    private float _animationStartTime;
    private float _animationEndTime;
    private float _passedTime;
    private float _ratio;

    private Action animationCallBack;

    public void OnEnable()
    {
        StartCoroutine(AnimatingLabel());
    }


    public void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// This overload animates from whatever _fromValue holds, which is the last value the label
    /// reached or was set to.
    /// </summary>
    public void SetValue(long value, bool doAnimation, Action callBack = null)
    {
        if (doAnimation)
        {
            _animationStartTime = Time.time + delayTime;
            _animationEndTime = _animationStartTime + duration;
            _toValue = value;
            _passedTime = 0;
            animationCallBack = callBack;
        }
        else
        {
            // Both ends become the value, so the loop has nothing to interpolate.
            _fromValue = _toValue = value;
            label.text = value.ToString("N0");
        }
    }

    public void SetValue(long fromValue, long toValue, bool doAnimation, Action callBack = null)
    {
        _toValue = toValue;
        _fromValue = fromValue;

        if (doAnimation)
        {
            _animationStartTime = Time.time + delayTime;
            _animationEndTime = _animationStartTime + duration;
            _passedTime = 0;
            animationCallBack = callBack;
        }
        else
            label.text = toValue.ToString("N0");
    }

    IEnumerator AnimatingLabel()
    {
        while (true)
        {
            // When from equals to and no callback is pending, nothing runs. A pending callback still
            // fires once the end time passes, even if the start already equals the target.
            if (_toValue != _fromValue || animationCallBack != null)
            {
                if (Time.time > _animationEndTime)
                {
                    _fromValue = _toValue;
                    label.text = _toValue.ToString("N0");
                    if (animationCallBack != null)
                    {
                        animationCallBack();
                        animationCallBack = null;
                    }
                }
                else if (Time.time >= _animationStartTime)
                {
                    // Progress uses accumulated frame time; with duration 1 and 0.25 seconds
                    // accumulated, the ratio is 0.25 and a count from 0 to 100 shows 25.
                    _passedTime += Time.deltaTime;
                    _ratio = Mathf.Clamp01(_passedTime / duration);

                    MafiaDebug.Debug.Log("[AnimatingLabel]", " Ratio :" + _ratio.ToString());

                    // Mathf.Lerp works in float, so both longs are converted to float before
                    // interpolating.
                    float calcuratedValue = Mathf.Lerp(_fromValue, _toValue, _ratio);
                    label.text = calcuratedValue.ToString("N0");
                }
            }

            yield return null;
        }
    }
}
