/*
 * Plays a gain animation for a stat label. UpdateEffect stores the from and to values and restarts
 * the _UpdateEffect coroutine only when the value rises. The coroutine first pops in
 * labelAdditional with the difference, then turns on the collecting particle effect. After that it
 * counts labelValue from the old value up to the new one over updatingTime while the additional
 * label fades out.
 */
using System.Collections;
using UnityEngine;
public class AddStateEffect : MonoBehaviour
{
	public UILabel labelValue;
	public UILabel labelAdditional;
	public float addtionalFadeInTime = 0.2f;
	public float addtionalFadeOutTime = 1f;
	public float updatingTime = 1f;
	public bool isPercent;
	public PrefabParticleSystem collectingEffect;
	/// <summary>
	/// These two fields are shared between UpdateEffect and the running coroutine. The coroutine
	/// moves _fromValue up to _toValue once the time runs out.
	/// </summary>
	protected float _fromValue;
	protected float _toValue;
	public virtual void OnEnable()
	{
		labelAdditional.alpha = 0f;
		_EnableCollectingEffect(false);
	}
	public void OnDisable()
	{
		StopCoroutine("_UpdateEffect");
	}
	public virtual void UpdateEffect(float from, float to)
	{
		_toValue = to;
		_fromValue = from;
		// A drop or an unchanged value starts no animation. The fields are still overwritten, and
		// a running coroutine reads them.
		if (_fromValue < _toValue)
		{
			// Stopping by name only works because the coroutine is also started by its string
			// name.
			StopCoroutine("_UpdateEffect");
			StartCoroutine("_UpdateEffect");
		}
	}
	protected virtual string _BuildAddEffectString(float value)
	{
		// Only a positive fractional part gives percent values one decimal. For example, 12.34
		// gives "+12.3%" with isPercent and "+12" without. Whole values use N0, which adds group
		// separators.
		if (value % 1f > 0f)
		{
			return string.Format(isPercent ? "+{0}%" : "+{0}", value.ToString(isPercent ? "F1" : "N0"));
		}
		return string.Format(isPercent ? "+{0}%" : "+{0}", value.ToString("N0"));
	}
	protected virtual void _EnableCollectingEffect(bool enable)
	{
		if (enable)
		{
			// Deactivating first lets the particle system restart on every call, even if it is
			// already shown.
			if (collectingEffect.Instance.gameObject.activeSelf)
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
		float intrinsicValue;
		intrinsicValue = _toValue - _fromValue;

		labelAdditional.text = _BuildAddEffectString(intrinsicValue);
		labelAdditional.alpha = 1f;
		// The label starts at zero scale and LeanTween grows it to full size with an overshooting
		// ease.
		labelAdditional.transform.localScale = Vector3.zero;
		System.Collections.Hashtable optional = new System.Collections.Hashtable();
		optional.Add("ease", LeanTweenType.easeOutBack);
		optional.Add("useEstimatedTime", true);
		LeanTween.cancel(labelAdditional.gameObject);
		LeanTween.scale(labelAdditional.gameObject, Vector3.one, addtionalFadeInTime, optional);
		yield return new WaitForSeconds(addtionalFadeInTime);
		_EnableCollectingEffect(true);
		float duration = updatingTime;
		float startTime = Time.time;
		float endTime = startTime + duration;
		float passedTime = 0f;
		float ratio = 0f;
		while (_toValue >= _fromValue)
		{
			// After endTime the final value is written on every frame. Before that, the text is
			// interpolated from the deltaTime total.
			if (Time.time > endTime)
			{
				_fromValue = _toValue;
				labelAdditional.alpha = 0f;
				labelValue.text = _BuildAddEffectString(_toValue);
			}
			else if (Time.time >= startTime)
			{
				passedTime += Time.deltaTime;
				ratio = Mathf.Clamp01(passedTime / duration);
				// The fade runs on its own clock. With fade-out 1 and duration 2, the label is
				// gone halfway through the count.
				labelAdditional.alpha = 1f - Mathf.Clamp01(passedTime / addtionalFadeOutTime);
				labelValue.text = _BuildAddEffectString(Mathf.Lerp(_fromValue, _toValue, ratio));
			}
			yield return null;
		}
		_EnableCollectingEffect(false);
	}
}
