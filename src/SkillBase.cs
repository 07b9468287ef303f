/*
 * Holds the shared skill data and the cooldown logic. SkillBaseData stores cooldown progress,
 * duration, usability flags and an ID. SkillBase's virtual methods report the skill as unusable
 * and do nothing until subclasses override them. The protected helpers StopCool, ResetCool and
 * StartCool need skillData to be set, and subclasses must call UpdateCool every frame for the
 * cooldown to move.
 */
using UnityEngine;

public class SkillBaseData
{
    public bool canUse = false;
    public bool coolEnable = false;

    public float coolTimeNow = 0;
    public float coolTimeMax = 0;
    public float durationTime = 0f;//스킬 지속시간

    public int skillID = -1;

    /// <summary>
    /// Computed from the two times, separate from the canUse field that UpdateCool and StopCool
    /// set, so the two values can disagree.
    /// </summary>
    public bool CanUse { get { return coolTimeMax <= coolTimeNow; } }
}

public class SkillBase
{
    public Unit owner;
    public SkillBaseData skillData = null;

    public bool speedCharge = false;
    public float speedChargeTime = 1.0f;

    //차지 시간이 -1인 경우 즉시 차지

    public SkillBase( Unit ownerUnit )
    {
        owner = ownerUnit;
    }

    public virtual bool CanUse()
    {
        return false;
    }

    public virtual void Init()
    {
    }

    public virtual void Update(float dt)
    {

    }

    public virtual bool StartSkill()
    {
        return false;
    }


    public virtual void EndSkill()
    {

    }

    /// <summary>
    /// One-shot: UpdateCool clears speedCharge once the cooldown is full.
    /// </summary>
    public void EnableSpeedCharge(float time)
    {
        speedCharge = true;
        speedChargeTime = time;
    }

    /// <summary>
    /// Disabling zeroes progress and stops it. Enabling resumes from the current progress.
    /// </summary>
    public void Enable( bool enable )
    {
        if ( enable )
        {
            StartCool();
        }
        else
        {
            ResetCool();
            StopCool();
        }
    }

    protected void StopCool()
    {
        skillData.canUse = false;
        skillData.coolEnable = false;
    }

    protected void ResetCool()
    {
        skillData.coolTimeNow = 0;
    }

    protected void StartCool()
    {
        //재사용 쿨 수치를 증가 시키면서 스킬을 활성화 시킨다
        skillData.coolEnable = true;
    }

    protected void UpdateCool( float dt )
    {
        if( skillData != null )
        {
            //지금 수치가 쓸 수 있는 수치를 넘지만 않으면 수치를 증가시킨다
            
            if( skillData.coolEnable )
            {
                if( speedCharge )
                {
                    // A charge time of zero or less fills the cooldown at once.
                    if ( speedChargeTime <= 0 )
                    {
                        skillData.coolTimeNow = skillData.coolTimeMax;
                    }
                    else
                    {   
                        // Fills over speedChargeTime whatever coolTimeMax is. e.g. max 10, time 2
                        // and dt 0.5 add 2.5 per step, so it is full after 2 seconds.
                        skillData.coolTimeNow += ( skillData.coolTimeMax / speedChargeTime ) * dt;
                    }
                }
                else
                {
                    skillData.coolTimeNow += dt;
                }
                
                if ( skillData.coolTimeNow >= skillData.coolTimeMax )
                {
                    // Clamps so any overshoot does not pass coolTimeMax.
                    skillData.coolTimeNow = skillData.coolTimeMax;
                    //사용 가능 상태로 전환
                    skillData.canUse = true;
                    speedCharge = false;
                }
            }

        }
    }


}
