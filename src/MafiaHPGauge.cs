/*
 * Draws an HP bar made of several sliders. fast follows the current HP ratio, slow trails behind
 * it after damage, recover shows the recoverable maximum, and potionRecover marks a healed target.
 * InitHpInfo sets every value at once. SetHpInfo then moves the target and the sub values, and
 * Update eases the displayed values toward them each frame. ShakeGauge plays a damage effect and
 * jolts the gauge, and a coroutine blinks the recover bar when regeneration is removed.
 */
using System;
using UnityEngine;
using System.Collections;
using MafiaPacket;
using System.Collections.Generic;
using MAFIA;

/// <summary>
/// Holds the target transform and offset that HPGaugeManager gives to the PositionFollow on each
/// new gauge.
/// </summary>
public class TransFormOffset
{
    public Transform target;
    public Vector3 offset;
}

public class MafiaHPGauge : MonoBehaviour
{
	public HealthSystem OwnerHealthSystem;
	public HP_GAUGE_TYPE gaugeType;

	public UISlider fast;
	public UISlider slow;
	public UISlider recover;
	public UISlider potionRecover;
	public UILabel text;
	protected float val;
	protected float targetVal;
	protected float slowVal;

	public GameObject damageEff;
    public MafiaSPGauage shieldPointGauage;
	protected float oldMaxHP;

	protected float recoverVal = 1f;
	/// <summary>
	/// This is the fraction of the gap between slowVal and val that closes each frame. At 0.05, 5%
	/// of the gap closes per frame.
	/// </summary>
	public float speedGapInv = 0.05f;
	protected Hashtable _optional;

	[HideInInspector]
	public bool isLocalUser;
    protected float oldHP = -1.0f;
    protected float oldRecoveryHP = -1.0f;
	protected Vector3 initLocalPosition = Vector3.zero;

	virtual public void Start()
	{
		_optional = new Hashtable ();
		_optional.Add ("ease", LeanTweenType.easeOutElastic);
		_optional.Add ("useEstimatedTime", true);
		initLocalPosition = transform.localPosition;
		// Every ratio starts at full until InitHpInfo is called.
		val = targetVal = slowVal = recoverVal = 1f;
	}

	void Update()
	{
		// Drops snap down at once, while rises creep up at 0.1 per second. For example, rising
		// from 0.5 to 0.8 takes three seconds.
		if (val > targetVal)
		{
			val = targetVal;
		}
		else if (val < targetVal)
		{
			val = Mathf.Min (targetVal, val + Time.deltaTime * 0.1f);
		}

		UpdateGauge ();
		UpdateSubValues ();
	}

	virtual protected void UpdateGauge()
	{
		fast.value = val;
		slow.value = slowVal;
	}

	virtual protected void UpdateSubValues()
	{
		if (null != recover)
		{
			recover.value = recoverVal;
		}

		float slowGap = slowVal - val;
		// Below a gap of 0.001 the slow bar snaps to val, so the fractional step does not run
		// forever. For example, with slowVal 0.8 and val 0.5 the gap is 0.3, and the next frame
		// sets slowVal to 0.785.
		if (slowGap > 0.001f)
		{
			slowVal = Mathf.Clamp01 (slowVal - slowGap * speedGapInv);
		}
		else
		{
			slowVal = val;
		}

        // Hides the heal marker once the fast bar has caught up to the healed target.
        if(val >= potionRecover.value)
        {
            potionRecover.thumb.gameObject.SetActive(false);
        }
	}

	virtual public void InitHpInfo(float HP, float recoveryMaxHP, float maxHP)
	{
        oldHP = HP;
        oldMaxHP = maxHP;
        oldRecoveryHP = recoveryMaxHP;

		// Every ratio is HP divided by maxHP, so maxHP must not be zero.
		potionRecover.value = slowVal = targetVal = val = HP / maxHP;
		recoverVal = recoveryMaxHP / maxHP;

		UpdateHPText (HP);
	}

    virtual public void SetHpInfo(float currentHP, float recoveryMaxHP, float maxHP, float currentShield, DamageTypeUnit damageType, bool force)
    {
        UpdateHPValues(currentHP, recoveryMaxHP, maxHP, damageType, force);
        UpdateHPText(currentHP);
    }

	virtual protected void UpdateHPValues(float currentHP, float recoveryMaxHP, float maxHP, DamageTypeUnit damageType, bool force)
	{
		targetVal = currentHP / maxHP;

		if (null != damageType)
		{
			if ((MAFIA.HpEffectType)damageType.hp_effect == MAFIA.HpEffectType.Heal)
			{
				potionRecover.thumb.gameObject.SetActive (true);
			}
			else if ((MAFIA.HpEffectType)damageType.hp_effect == MAFIA.HpEffectType.Remove_Hp_Regen)
			{
				StopCoroutine ("_Coroutine_RemoveHPRegen");
				// The blink starts from the regen ratio before this update, because oldRecoveryHP
				// is overwritten below. Stopping the coroutine first restarts the blink instead of
				// running two at once.
				StartCoroutine("_Coroutine_RemoveHPRegen", oldRecoveryHP / maxHP);
			}
		}

        oldHP = currentHP;
        oldMaxHP = maxHP;
        oldRecoveryHP = recoveryMaxHP;

		potionRecover.value = targetVal;
		// A negative recoverable maximum is clamped to an empty recover bar.
		recoverVal = Mathf.Max(0, recoveryMaxHP / maxHP);

		// With force set, the fast bar jumps to the new ratio instead of easing, even when HP
		// rises.
		if (force)
		{
			val = currentHP / maxHP;
		}
	}

	protected void UpdateHPText(float currentHP)
	{
		if (text)
		{
			// Rounds up, so 0.2 HP still shows as 1.
			float calculated_hp = Mathf.Ceil (currentHP);
			text.text = calculated_hp.ToString("0");
		}
	}

	public void ShakeGauge()
	{
		if (null != damageEff)
		{
			if(damageEff.activeSelf == true) damageEff.SetActive(false);

			damageEff.SetActive(true);
		}

		// A gauge whose starting local position is exactly the origin is never shaken.
		if(initLocalPosition != Vector3.zero)
		{
			Vector2 offset = UnityEngine.Random.insideUnitCircle;
			// The jolt moves the gauge between 7 and 10 units right and between 2 and 3 units up.
			offset.x = Mathf.Max(7f, offset.x * 10f);
			offset.y = Mathf.Max(2f, offset.y * 3f);
			transform.localPosition += new Vector3(offset.x, offset.y, 0f);
			// Cancels any running return tween so hits do not stack tweens, then eases back to the
			// start over 0.3 seconds.
			LeanTween.cancel(gameObject);
			LeanTween.moveLocal(gameObject, initLocalPosition, 0.3f, _optional);
		}
	}

	IEnumerator _Coroutine_RemoveHPRegen(float oldRegenValue)
	{
		float duration = 2.0f;
		float start = Time.time;
		float playTime = 0.0f;

		while (Time.time < start + duration)
		{
			yield return null;
			playTime = Time.time - start;

			recover.value = oldRegenValue;
			// playTime % 0.2 * 5 ramps alpha from 0 to 1 every 0.2 seconds, so the bar blinks for
			// two seconds and then ends fully visible.
			recover.alpha = playTime % 0.2f * 5;
		}
		recover.alpha = 1;
	}
}
