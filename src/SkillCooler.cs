/*
 * Counts skill charges up to a maximum, using anti-cheat obscured types for the stored values.
 * Each time the timer fires, _OnCool adds one charge, reports CHARGED and restarts the cooldown
 * until the count is full. While speedCharge is set, the first StartCool uses speedChargeTime
 * instead of the cooldown and then clears the flag. When the count is full, StartCool and
 * ResumeCool stop the timer and report READY.
 */
using System;
using UnityEngine;
using MAFIA;

using CodeStage.AntiCheat.ObscuredTypes;

public class SkillCooler
{
    private mfSkillBase Owner = null;
    private ObscuredInt maxChargeCount;
    private ObscuredInt nowChargeCount;
    public Action<CHARGE_TYPE> OnCoolCallBack = null;

    public enum CHARGE_TYPE
    {
        READY = 0,
        CHARGED = 1,
    }


    private ObscuredFloat _coolTime = 1.0f;
    private mfGolbalTimer_Obscured _timer = new mfGolbalTimer_Obscured();

    private ObscuredBool speedCharge = true;
    private ObscuredFloat speedChargeTime = 1.0f;
    
    public SkillCooler(mfSkillBase skill, int max)
    {
        Owner = skill;
        maxChargeCount = max;
    }

    public int GetMaxChargeCount
    {
        get { return this.maxChargeCount; }
    }

    public int GetNowChargeCount
    {
        get { return this.nowChargeCount; }
    }

    public float RemainTime
    {
        get
        {
            return _timer.GetRemainTime();
        }

    }

    public void SetSpeedCharge(bool value)
    {
        speedCharge = value;
    }

    /// <summary>
    /// The count never goes below 0.
    /// </summary>
    public void ReduceChargeCount()
    {
        nowChargeCount--;
        if (nowChargeCount < 0)
        {
            nowChargeCount = 0;
        }
    }

    /// <summary>
    /// Unlike StartCool, this leaves a timer that is already running untouched.
    /// </summary>
    public void ResumeCool(float coolTime, float ratio = 1.0f)
    {
        if ((int)maxChargeCount <= (int)nowChargeCount)
        {
            // The scaled time is stored even when full, so a later _OnCool restart uses it.
            this._coolTime = coolTime * ratio;
            _timer.StopTimer();
            this._OnReady();
            return;
        }
        else
        {
            if (_timer.IsStart() == false)
            {
                StartCool(coolTime, ratio);
            }
        }
    }

    public void StartCool(float coolTime, float ratio = 1.0f)
    {
        if ((int)maxChargeCount <= (int)nowChargeCount)
        {
            this._coolTime = coolTime * ratio;
            _timer.StopTimer();
            this._OnReady();
        }
        else
        {
            if (speedCharge == true)
            {
                // Only the first cooldown after the flag is set is shortened; SetSpeedCharge(true)
                // arms it again.
                speedCharge = false;

                this._coolTime = coolTime * ratio;

                this._timer.SetCallBack(this._OnCool);
                _timer.Init(speedChargeTime);
                _timer.StartTimer();
            }
            else
            {
                this._coolTime = coolTime * ratio;
                this._timer.SetCallBack(this._OnCool);
                _timer.Init(_coolTime);
                _timer.StartTimer();
            }
        }
    }

    public void Pause()
    {
        this._timer.Pause();
    }

    public void Resume()
    {
        this._timer.Resume();
    }

    public void ReduceTime(float time)
    {
        _timer.ReduceTime(time);
    }

    public void ResetStartTime(float time, float ratio)
    {
        this._coolTime = time * ratio;
        this._timer.UpdateTimer(this._coolTime);
    }

    private void _OnReady()
    {
        if (this.OnCoolCallBack != null)
        {
            this.OnCoolCallBack(CHARGE_TYPE.READY);
        }

        // Caps the count at the maximum and stops the timer once full.
        if ((int)nowChargeCount >= (int)maxChargeCount)
        {
            nowChargeCount = maxChargeCount;
            _timer.StopTimer();
        }
    }

    private void _OnCool()
    {
        nowChargeCount++;

        if (this.OnCoolCallBack != null)
        {
            this.OnCoolCallBack(CHARGE_TYPE.CHARGED);
        }
        if ((int)nowChargeCount >= (int)maxChargeCount)
        {
            nowChargeCount = maxChargeCount;
            _timer.StopTimer();
        }
        else
        {
            // Ratio is left at 1 because _coolTime is already scaled. Example: coolTime 10 with
            // ratio 0.8 stores 8, and every later cycle also lasts 8.
            this.StartCool(this._coolTime);
        }
    }

    public void Update()
    {
        _timer.Update();
    }
}
