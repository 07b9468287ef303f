/*
 * Implements a skill button whose cooldown is shown on a slider. SetExtenalState drives the
 * button's enabled state, its count label and its fill gauge. OnEndCooltime records an unscaled
 * start time and spawns a pooled effect, and Update uses that time to grow the button scale from
 * 0.5 to 1 over duration seconds. A click runs the base callback and then _AdditiveEvent, which
 * Start wires to a tutorial event while a tutorial is playing.
 */
using UnityEngine;
using Singleton;

public class CoolTimeSkillButton : BaseSkillButton {
	public LeanTweenType coolEnd = LeanTweenType.easeOutBack;
	public UISlider coolGauge;
	public UIBasicSprite filledGauge;
	public float duration = 0.2f;

	protected float _coolEndActionStartTime = 0f;
	protected LeanTween.DelFunc _tweenFunction;

    public RadioStation.DefaultVoid _AdditiveEvent = null;

    protected int _skillCount = 0;


	public virtual void Start ()
	{
		_tweenFunction = Util.GetEasingFunction (coolEnd);

		if (Singleton<TutorialManager>.Instance.isPlaying) {
			_AdditiveEvent += SendTutorialEvent;
		}
	}

	public override void SetSkillCount (int count)
	{
		this._skillCount = count;

		if (null != skillCountLabel) {
			if (0 < count) {
				skillCountLabel.text = count.ToString ();
			} else {
				skillCountLabel.text = string.Empty;
			}
		}
	}
	
	public override void SetCoolTime (float curCoolTime, float maxCoolTime)
    {
		// maxCoolTime must be nonzero, because the slider gets the raw quotient.
		coolGauge.value = curCoolTime / maxCoolTime;
	}

	public override void SetChargingRatio (float coolRatio)
	{
	}

	/// <summary>
	/// None and Input2 match no branch and leave the visuals as they were. The input states enable
	/// the button only while disableBtn is false.
	/// </summary>
	public override void SetExtenalState (ButtonState state)
	{
		if (state == ButtonState.Activating) {
			skillButton.isEnabled = false;
			skillCountLabel.gameObject.SetActive (false);
			filledGauge.gameObject.SetActive (false);
		} else if (state == ButtonState.Cooling) {
			skillButton.isEnabled = false;
			skillCountLabel.gameObject.SetActive (false);
			filledGauge.gameObject.SetActive (true);
		} else if (state == ButtonState.Input1) {
			skillButton.isEnabled = true & !disableBtn;

			if (_skillCount <= 1) {
				// A count of one or less shows no number.
				skillCountLabel.gameObject.SetActive (false);
			} else {
				skillCountLabel.gameObject.SetActive (true);
			}

			filledGauge.gameObject.SetActive (false);
		} else if (state == ButtonState.CoolingAndInput) {
			skillButton.isEnabled = true & !disableBtn;

			skillCountLabel.gameObject.SetActive (true);
			filledGauge.gameObject.SetActive (true);
		}
	}

	public override void OnEndCooltime ()
	{
		// Skips hidden buttons, so they get no effect and no pop.
		if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
			return;
	
		_coolEndActionStartTime = Time.unscaledTime;
		
		if (null != coolEndEffectPrefab) {
			mfObjectPoolElement effect = Singleton<mfObjectPoolManager>.Instance.Spawn(coolEndEffectPrefab);
			if (null != effect) {
				effect.transform.parent = transform;
				effect.transform.InitLocalTransform ();
				// The effect goes back to the pool after two seconds.
				effect.Despawn (2f);
			}
		}
	}
	
	public override void ClickButton ()
	{
		base.ClickButton ();

		if (null != _AdditiveEvent) {
			_AdditiveEvent ();
		}
	}

	protected virtual void Update ()
	{
		if (Time.unscaledTime - _coolEndActionStartTime < duration) {
			// For example, with duration 0.2 and 0.1 seconds elapsed, ratio is 0.5 and the easing
			// curve picks a scale between 0.5 and 1.
			float ratio = Mathf.Clamp01 ((Time.unscaledTime - _coolEndActionStartTime) / duration);
			float scale = _tweenFunction (0.5f, 1f, ratio);

			skillButton.transform.localScale = new Vector3 (scale, scale, 1f);
		} else {
			skillButton.transform.localScale = Vector3.one;
		}
	}

	protected virtual void SendTutorialEvent ()
	{
		Singleton<TutorialManager>.Instance.SendEvent ("GunSkillClick");
	}
}
