/*
 * Base for stat labels that animate an increase. Subclasses fill the from/to base and added
 * values, then call _StartLevelUpEffect. The _UpdateEffect coroutine pops up a "+difference"
 * label, turns on a particle effect, then counts the main label from old to new values over
 * updatingTime while the extra label fades. _EndLevelUpEffect stops the coroutine and hides both
 * effects, and direct redraws call it first.
 */
using System.Collections;
using UnityEngine;

public class LevelUpAddStatEffect : MonoBehaviour
{
    public PrefabParticleSystem collectingEffect;

    public UILabel              labelValue;

    public UILabel              labelAdditional;

    public bool                 isPercent;

    public float                addtionalFadeInTime     = 0.2f;

    public float                addtionalFadeOutTime    = 1.0f;

    public float                updatingTime            = 1.0f;

    /// <summary>
    /// Base and bonus from/to pairs, written by subclasses before _StartLevelUpEffect.
    /// </summary>
    protected float             _fromValue       = 0.0f;

    protected float             _fromAddedValue  = 0.0f;

    protected float             _toValue         = 0.0f;

    protected float             _toAddedValue    = 0.0f;


    public virtual void OnDisable()
    {
        _EndLevelUpEffect();
        StopCoroutine("_UpdateEffect");
    }

    protected virtual string _BuildAddStatString(float baseStat, float addedStat)
    {
        // A positive bonus appears beside the base through the localized "Label_Value_Stat_Bonus"
        // format; zero or a negative bonus shows the base alone.
        if (0 < addedStat)
        {
            return Localization.Format("Label_Value_Stat_Bonus", _GetFormattedString(baseStat), _GetFormattedString(addedStat));
        }

        return _GetFormattedString(baseStat);
    }

    protected virtual string _BuildAddStatEffectString(float value)
    {
        return string.Format(isPercent ? "+{0}%" : "+{0}", _GetFormattedString(value));
    }

    protected string _GetFormattedString(float value)
    {
        // A percent value with a fractional part uses F0, without group separators. Everything
        // else uses N0, which groups digits, e.g. 1234 as "1,234" in an English culture.
        return (isPercent && 0 < (value % 1.0f)) ? value.ToString("F0") : value.ToString("N0");
    }

    protected virtual void _StartLevelUpEffect()
    {
        // Only an increase animates. An equal or lower target leaves the label as it was.
        if (_fromValue < _toValue)
        {
            _EndLevelUpEffect();

            StartCoroutine("_UpdateEffect");
        }
    }

    protected virtual void _EndLevelUpEffect()
    {
        // StopCoroutine by name stops only coroutines started by that name, which is why
        // _StartLevelUpEffect starts it with a string.
        StopCoroutine("_UpdateEffect");

        labelAdditional.alpha = 0f;
        _EnableCollectingEffect(false);
    }

    protected virtual void _EnableCollectingEffect(bool enable)
    {
        if (enable)
        {
            // Turning the effect off before on makes it re-enter its enabled state even when it is
            // already active.
            if( collectingEffect.Instance.gameObject.activeSelf )
            {
                collectingEffect.Instance.gameObject.SetActive(false);
            }
            collectingEffect.Instance.gameObject.SetActive(true);
        }
        else
        {
            collectingEffect.Instance.gameObject.SetActive(false);
        }
    }

    protected virtual IEnumerator _UpdateEffect()
    {
        // For example, going from 100 to 130 shows "+30", or "+30%" when isPercent is set.
        float additional = _toValue - _fromValue;

        labelAdditional.text = _BuildAddStatEffectString(additional);
        labelAdditional.alpha = 1.0f;

        labelAdditional.transform.localScale = Vector3.zero;

        Hashtable optional = new Hashtable();
        optional.Add("ease", LeanTweenType.easeOutBack);
        optional.Add("useEstimatedTime", true);

        LeanTween.cancel(labelAdditional.gameObject);
        LeanTween.scale(labelAdditional.gameObject, Vector3.one, addtionalFadeInTime, optional);

        yield return new WaitForSeconds(addtionalFadeInTime);

        _EnableCollectingEffect(true);

        float duration = updatingTime;
        float startTime = Time.time;
        float endTime = startTime + duration;
        float passedTime = 0.0f;
        float ratio = 0.0f;

        // Progress comes from summed deltaTime. With the default 1 s times, half a second in the
        // label shows the midpoint and the extra label's alpha is 0.5.
        while (_toValue > _fromValue)
        {
            if (Time.time > endTime)
            {
                // Setting _fromValue to _toValue ends the loop, so calling _StartLevelUpEffect
                // again without new values does nothing.
                _fromValue = _toValue;

                labelAdditional.alpha = 0;

                labelValue.text = _BuildAddStatString(_toValue, _toAddedValue);
            }
            else if( Time.time >= startTime )
            {
                passedTime += Time.deltaTime;

                ratio = Mathf.Clamp01(passedTime / duration);

                labelAdditional.alpha = 1.0f - Mathf.Clamp01(passedTime / addtionalFadeOutTime);

                labelValue.text = _BuildAddStatString(Mathf.Lerp(_fromValue, _toValue, ratio), Mathf.Lerp(_fromAddedValue, _toAddedValue, ratio));
            }

            yield return null;
        }

        // The particle effect goes off when counting finishes; if the coroutine is stopped early,
        // _EndLevelUpEffect does this instead.
        _EnableCollectingEffect(false);
    }
}
