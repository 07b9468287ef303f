/*
 * Tweens a UISlider's value linearly from 'from' to 'to'. Begin starts from the slider's current
 * value. With a zero or negative duration, it jumps straight to the end value and disables the
 * tween.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Slider")]
public class TweenSlider : UITweener
{
    public float to;
    public float from;
    private UISlider uiSlider;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (uiSlider == null)
        {
            this.uiSlider = base.gameObject.GetComponent<UISlider>();
        }
        // For example, going from 0.2 to 1 at factor 0.5 gives 0.6.
        uiSlider.value = (from * (1f - factor)) + (to * factor);
    }

    public static TweenSlider Begin(GameObject go, float duration, float sliderVal)
    {
        TweenSlider slider = UITweener.Begin<TweenSlider>(go, duration);
        slider.from = go.GetComponent<UISlider>().value;
        slider.to = sliderVal;
        if (duration <= 0f)
        {
            slider.Sample(1f, true);
            slider.enabled = false;
        }
        return slider;
    }

    public override void SetStartToCurrentValue()
    {
        base.SetStartToCurrentValue();
        this.from = base.gameObject.GetComponent<UISlider>().value;
    }
}
