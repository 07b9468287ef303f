/*
 * Driver skill button built on the cool-time button. Each external state picks which of the driver
 * HP gauge and filled cool gauge is visible and whether the button takes taps. Update plays a
 * short color fade on the cool gauge after BlinkCoolGauge, and clicking also opens the dual attack
 * panel when one is assigned.
 */
using MafiaDebug;
using Singleton;
using UnityEngine;

public class DriverSkillButton : CoolTimeSkillButton
{
    public GameObject dualAttackPanel;
    public float blinkDuration = 0.2f;
    public Color blinkColor;
    public UISlider driverHPGauge;
    public UILabel skillLeftTime;

    protected bool _blink = false;
    protected float _blinkTime = 0f;

    public override void SetExtenalState(ButtonState type)
    {
        switch (type)
        {
            case ButtonState.Activating:
                {
                    driverHPGauge.gameObject.SetActive(true);

                    skillButton.isEnabled = false;
                    filledGauge.gameObject.SetActive(false);
                }
                break;
            case ButtonState.Cooling:
                {
                    driverHPGauge.gameObject.SetActive(false);

                    skillButton.isEnabled = false;
                    filledGauge.gameObject.SetActive(true);
                }
                break;
            case ButtonState.Input1:
                {
                    driverHPGauge.gameObject.SetActive(false);

                    // In the input states the button is enabled only while disableBtn is false; in
                    // Activating and Cooling it stays disabled.
                    skillButton.isEnabled = true && !disableBtn;
                    filledGauge.gameObject.SetActive(false);
                }
                break;
            case ButtonState.CoolingAndInput:
                {
                    driverHPGauge.gameObject.SetActive(false);

                    skillButton.isEnabled = true && !disableBtn;
                    filledGauge.gameObject.SetActive(true);
                }
                break;
        }
    }

    public void SetDriverHP(float ratio)
    {
        driverHPGauge.value = ratio;
    }

    public void SetLeftTime(float sec)
    {
        // Rounded up so a partial second still counts, e.g. 2.1 seconds shows as 3.
        int ceilValue = (int)Mathf.Ceil(sec);
        skillLeftTime.text = Localization.Format("Label_Driver_Skill_left_Time", ceilValue);
    }

    public override void ClickButton()
    {
        base.ClickButton();

        if (null != dualAttackPanel)
        {
            dualAttackPanel.SetActive(true);
        }
    }

    protected override void SendTutorialEvent()
    {
        Singleton<TutorialManager>.Instance.SendEvent("DriverSkillClick");
    }

    public override void BlinkCoolGauge()
    {
        _blink = true;
        _blinkTime = 0f;
    }

    /// <summary>
    /// Replaces the base Update without calling it. While blinking, the foreground fades from
    /// blinkColor to white over blinkDuration, e.g. with 0.2 seconds it is halfway at 0.1, then
    /// snaps to white and the blink ends.
    /// </summary>
    protected override void Update()
    {
        if (_blink)
        {
            _blinkTime += Time.deltaTime;

            if (_blinkTime < blinkDuration)
            {
                coolGauge.foregroundWidget.color = Color.Lerp(blinkColor, Color.white, Mathf.Clamp01(_blinkTime / blinkDuration));
            }
            else
            {
                _blink = false;
                coolGauge.foregroundWidget.color = Color.white;
            }
        }
    }
}
