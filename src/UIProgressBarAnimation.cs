/*
 * Animates a progress bar and an optional label from one value to another over duration seconds
 * after a delayTime wait, driven by a coroutine started in OnEnable. The bar shows the value
 * divided by _maxValue, so 30 of 120 fills 0.25, while the label shows the unscaled value with
 * group separators. At the end time both snap to the target and the optional callback runs once.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIProgressBarAnimation : MonoBehaviour
{
    public UILabel labelValue;
    public UIProgressBar progressBar;

    public float duration = 1;
    public float delayTime = 1f;

    private float _fromValue;
    private float _toValue;

    /// <summary>
    /// Divisor for the bar fill; it stays 1 until a SetValue call replaces it.
    /// </summary>
    float _maxValue = 1f;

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
    /// This overload animates from the current _fromValue, the last value reached or set without
    /// animation.
    /// </summary>
    public void SetValue(float value, float maxValue, bool doAnimation, Action callBack = null)
    {
        _toValue = value;
        _maxValue = maxValue;

        if (doAnimation)
        {
            _animationStartTime = Time.time + delayTime;
            _animationEndTime = _animationStartTime + duration;
            _passedTime = 0;
            animationCallBack = callBack;
        }
        else
        {
            _fromValue = _toValue = value;
            SetLabel(value.ToString("N0"));
            SetProgress(_toValue / _maxValue);
        }
    }

    public void SetValue(float fromValue, float toValue, float maxValue, bool doAnimation, Action callBack = null)
    {
        _toValue = toValue;
        _fromValue = fromValue;
        _maxValue = maxValue;

        if (doAnimation)
        {
            _animationStartTime = Time.time + delayTime;
            _animationEndTime = _animationStartTime + duration;
            _passedTime = 0;
            animationCallBack = callBack;
        }
        else
        {
            SetLabel(toValue.ToString("N0"));
            SetProgress(toValue / _maxValue);
        }
    }

    /// <summary>
    /// Both helpers skip a missing widget, so either the label or the bar may be left unassigned.
    /// </summary>
    private void SetLabel(string str)
    {
        if (labelValue != null)
        {
            labelValue.text = str;
        }
    }

    private void SetProgress(float value)
    {
        Debug.Log(value);
        if (progressBar != null)
        {
            progressBar.value = value;
        }
    }

    IEnumerator AnimatingLabel()
    {
        while (true)
        {
            // Floats are compared exactly, so the coroutine stops only after _fromValue is
            // assigned _toValue and no callback is pending.
            if (_toValue != _fromValue || animationCallBack != null)
            {
                if (Time.time > _animationEndTime)
                {
                    _fromValue = _toValue;
                    SetLabel(_toValue.ToString("N0"));
                    SetProgress(_toValue / _maxValue);
                    if (animationCallBack != null)
                    {
                        animationCallBack();
                        animationCallBack = null;
                    }
                }
                else if (Time.time >= _animationStartTime)
                {
                    // The ratio is frame time accumulated since the start divided by duration,
                    // clamped to 1; halfway from 20 to 60 shows 40, which with a max of 80 fills
                    // 0.5.
                    _passedTime += Time.deltaTime;
                    _ratio = Mathf.Clamp01(_passedTime / duration);

                    float nicUIDataValue = Mathf.Lerp(_fromValue, _toValue, _ratio);
                    SetLabel(nicUIDataValue.ToString("N0"));
                    SetProgress(nicUIDataValue / _maxValue);
                }
            }

            yield return null;
        }
    }
}
