/*
 * Grenade-style throw button built on the cool-time button. Entering Input2 swaps in the throw
 * button and starts the power gauge, which a coroutine running while the button is enabled sweeps
 * up and down in unscaled time. Throw passes the current gauge value to the skill callback and,
 * after a delay, shows a hit grade chosen from that value. Other states show the skill button and
 * hide the throw button before the base class handles the state.
 */
using UnityEngine;
using System.Collections;
using Singleton;
using MafiaDebug;

public class ThrowSkillButton : CoolTimeSkillButton
{
    public enum HitGrade
    {
        Perfect = 0,
        Great,
        Good,
        Poor
    }

    public UIButton throwButton;
    public float throwGaugeDuration = 1f;
    public LeanTweenType throwTweenFunc = LeanTweenType.easeInQuart;
    public float maxSleepTime = 0.1f;
    public float delayGrenadeGrade = 1f;

    public GameObject[] hitGrades;
    public UISlider throwGauge;

    /// <summary>
    /// True from Input2 until Throw; only while it is set does the gauge move and Throw fire.
    /// </summary>
    protected bool _targeting = false;
    protected float _gaugeTime = 0f;
    /// <summary>
    /// Direction of the gauge sweep: +1 filling, -1 draining.
    /// </summary>
    protected float _signal = 1f;

    private LeanTween.DelFunc _thorowTweenFunction;

    public override void Start()
    {
        base.Start();
        _thorowTweenFunction = Util.GetEasingFunction(throwTweenFunc);

        throwGauge.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        _InitThrowValue();
        StartCoroutine("_UpdateThrowGauge");
    }


    void OnDisable()
    {
        // Stopped along with the object so the gauge loop and a pending grade display don't run
        // on; OnEnable restarts the loop from zero.
        StopCoroutine("_UpdateThrowGauge");
        CancelInvoke("ShowGrenadeGradeText");
    }

    private void _InitThrowValue()
    {
        _signal = 1f;
        _gaugeTime = 0f;

        throwGauge.value = 0f;
        throwGauge.gameObject.SetActive(false);
    }

    public override void SetExtenalState(ButtonState type)
    {
        if (type == ButtonState.Activating)
        {
            skillButton.gameObject.SetActive(true);
            throwButton.gameObject.SetActive(false);
        }
        else if (type == ButtonState.Cooling)
        {
            skillButton.gameObject.SetActive(true);
            throwButton.gameObject.SetActive(false);
        }
        else if (type == ButtonState.Input1)
        {
            // Drops a grade display still waiting from the last throw.
            CancelInvoke("ShowGrenadeGradeText");

            skillButton.gameObject.SetActive(true);
            throwButton.gameObject.SetActive(false);
            throwGauge.gameObject.SetActive(false);
        }
        else if (type == ButtonState.Input2)
        {
            _targeting = true;
            _InitThrowValue();

            skillButton.gameObject.SetActive(false);
            throwButton.gameObject.SetActive(true);
            throwGauge.gameObject.SetActive(true);
        }

        base.SetExtenalState(type);
    }

    public override void ClickButton()
    {
        base.ClickButton();

        if (Singleton<TutorialManager>.Instance.isPlaying)
        {
            Singleton<TutorialManager>.Instance.SendEvent("ThrowButtonClick");
        }
    }

    public void Throw()
    {
        // Does nothing unless targeting and a callback is set; the gauge keeps its value
        // afterwards, so the delayed grade display reads the power that was thrown.
        if (_targeting && null != onRunSkillCallback2)
        {
            onRunSkillCallback2(throwGauge.value - 0);
            _targeting = false;

            Invoke("ShowGrenadeGradeText", delayGrenadeGrade);
            if (Singleton<TutorialManager>.Instance.isPlaying)
            {
                Singleton<TutorialManager>.Instance.SendEvent("ThrowButtonClick2");
            }
        }
    }

    private IEnumerator _UpdateThrowGauge()
    {
        while (true)
        {
            if (_targeting)
            {
                // Unscaled time keeps the sweep going even when timeScale changes; progress is
                // clamped to 0..1 before easing.
                _gaugeTime += Time.unscaledDeltaTime * _signal;
                throwGauge.value = _thorowTweenFunction(0, 1, Mathf.Clamp01(_gaugeTime / throwGaugeDuration));

                // At the top the gauge holds full for maxSleepTime real seconds, then drains; at
                // zero it turns back to filling, e.g. with a 1-second duration one full cycle
                // takes about 2.1 seconds.
                if (_gaugeTime >= throwGaugeDuration)
                {
                    if (Singleton<TutorialManager>.Instance.isPlaying)
                    {
                        Singleton<TutorialManager>.Instance.SendEvent("TutorialCheckPoint");
                    }
                    _gaugeTime = throwGaugeDuration;
                    _signal = -1f;
                    yield return new WaitForSecondsRealtime(maxSleepTime);
                }
                else if (_gaugeTime <= 0f)
                {
                    _gaugeTime = 0f;
                    _signal = 1f;
                }
            }

            yield return null;
        }
    }

    private void ShowGrenadeGradeText()
    {
        for (int i = 0, iLen = hitGrades.Length; i < iLen; ++i)
        {
            hitGrades[i].SetActive(false);
        }

        UITweener[] tweeners = null;
        throwGauge.gameObject.SetActive(false);

        // Grade thresholds on the gauge value: 1 or more is Perfect, from 0.7 Great, from 0.5
        // Good, below that Poor, e.g. 0.8 gives Great. hitGrades is indexed by HitGrade, so its
        // order must match the enum.
        if (throwGauge.value >= 1f)
        {
            hitGrades[(int)HitGrade.Perfect].SetActive(true);
            tweeners = hitGrades[(int)HitGrade.Perfect].GetComponents<UITweener>();
        }
        else if (throwGauge.value >= 0.7f)
        {
            hitGrades[(int)HitGrade.Great].SetActive(true);
            tweeners = hitGrades[(int)HitGrade.Great].GetComponents<UITweener>();
        }
        else if (throwGauge.value >= 0.5f)
        {
            hitGrades[(int)HitGrade.Good].SetActive(true);
            tweeners = hitGrades[(int)HitGrade.Good].GetComponents<UITweener>();
        }
        else
        {
            hitGrades[(int)HitGrade.Poor].SetActive(true);
            tweeners = hitGrades[(int)HitGrade.Poor].GetComponents<UITweener>();
        }

        // Each tweener on the chosen grade is re-enabled and rewound so the grade animation
        // replays from its start.
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].enabled = true;
            tweeners[i].ResetToBeginning();
        }
    }
}
