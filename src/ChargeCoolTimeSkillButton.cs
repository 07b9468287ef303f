/*
 * Adds a charge display to the cooldown button: a secondary fill gauge and a percent label follow
 * SetChargingRatio and go back to zero on Reset.
 */
using UnityEngine;

public class ChargeCoolTimeSkillButton : CoolTimeSkillButton {
	public UISpriteFillAmountSet subGuage;
	public UILabel percent;
	
	public override void Awake ()
	{
		base.Awake ();
		SetChargingRatio (0);
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void SetChargingRatio (float coolRatio)
    {
		if (null != subGuage) {
			subGuage.fillAmount = coolRatio;
		}
		_SetPercent (coolRatio);
	}

	public override void Reset ()
	{	
		if (null != subGuage) {
			subGuage.fillAmount = 0;
		}
		_SetPercent (0);
	}

	void _SetPercent (float value)
	{
		if (null != percent) {
			// A ratio of 0.456 shows as "46%".
			percent.text = string.Format ("{0:F0}%", value * 100);
		}
	}
}
