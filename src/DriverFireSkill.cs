/*
 * Skill for a driver: it restores the driver's health, swaps the magazine of the selected bullet
 * gun and runs a timer for its duration plus a ready time, then restarts its cooldown. CreateSkill
 * builds the skill and calls Init, which sets fixed cooldown and duration values and resolves the
 * driver. Update moves the timer and then the cooldown forward. StartSkill sets a one-shot flag
 * that IsOn reads and sets _OnEndSkill as the timer callback. StartSkill_Net sends a stand packet
 * and changes that callback to one that sends a hide-end packet.
 */
using UnityEngine;
using Singleton;

//운전사 기억(화염)
public class DriverFireSkillData : SkillBaseData
{
    public float readyFireTime = 1.5f;//준비시간
    
    public int initMagazineCount = 999;
    //싹 다 화염

}

public class DriverFireSkill : SkillBase
{
    private bool isLocal;
    private bool skillOn;

    private Driver driver;

    public DriverFireSkillData driverFireSkillData;
    MAFIA.mfTimer timer = new MAFIA.mfTimer();

    public DriverFireSkill( Unit ownerUnit )
        : base(ownerUnit)
    {

    }

    //매프레임에 on을 확인하고, 스킬이 업데이트 되어지도록 하는 명령어
    public bool IsOn()
    {
        // One-shot: after each StartSkill this returns true on the first call only, because it
        // clears the flag it reads.
        if( skillOn )
        {
            skillOn = false;

            return true;
        }

        return false;
    }

    public override bool CanUse()
    {
        return _CanUseSkill();
    }

    public override void Init()
    {
        timer.StopTimer();
        // skillData and driverFireSkillData are the same object, one seen through the base type
        // and one through this type, so a write through either shows in both.
        skillData = new DriverFireSkillData();
        driverFireSkillData = (DriverFireSkillData)skillData;

        // _InitData overwrites the cooldown and duration values. ResetCool then sets coolTimeNow
        // to 0, but canUse stays false until StartCool runs and UpdateCool reaches coolTimeMax.
        _InitData();
        ResetCool();
    }

    public override void Update(float dt)
    {
        _UpdateTime(dt);
    }

    public bool StartSkill_Net()
    {
            Singleton<BattleServerClient>.Instance.sendPacketHandler.SendStand(driver);
        timer.ResetCallback();
        timer.SetCallBack(_OnEndSkill_Net);
        return true;
    }

    public override bool StartSkill()
    {
        // Clears canUse and stops cooldown progress while the skill is active.
        StopCool();

        skillOn = true;

        driver.health.currentHP = driver.health.maxHP;
        driver.health.dead = false;
        
        // The 'as' cast gives null when the selected gun is not a BulletGun, so only bullet guns
        // have their magazine changed.
        BulletGun temp = driver.gunManager.selectedGun as BulletGun;

        if(temp != null)
        {
            temp.magazine.ChangeMagazine();
        }
        
        // With the default values the timer runs 10 + 1.5 = 11.5 seconds before _OnEndSkill fires.
        timer.Init(skillData.durationTime + driverFireSkillData.readyFireTime);
        timer.StartTimer();
        timer.SetCallBack(_OnEndSkill);

        driver.mafiaAudio.ActionSound();

        return true;
    }


    public override void EndSkill()
    {
        _OnEndSkill();
    }


    private void _UpdateTime( float dt )
    {
            timer.Update(dt);
        // Cooldown moves only while coolEnable is set, so it stays frozen from StartSkill until
        // _OnEndSkill calls StartCool.
        UpdateCool( dt );  
    }

    //------------------------------
    private void _InitData()
    {
        skillData.coolTimeNow = 0f;
        skillData.coolTimeMax = 1f;

        skillData.durationTime = 10f;

        skillData.skillID = 100;

        // The 'as' cast leaves driver null when the owner is not a Driver, and isLocal is then
        // never set.
        driver = owner as Driver;

        if (driver)
        {
            if (driver != null)
            {
                isLocal = true;
            }
        }
    }
    
    private bool _CanUseSkill()
    {
        return skillData.canUse;
    }
    //둘다 사용
    private void _OnEndSkill_Net()
    {

        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendHideEnd(driver);

    }

    private void _OnEndSkill()
    {
        // e.g. with coolTimeMax 1 and no speed charge, the skill becomes usable again after about
        // 1 second of Update time following this reset.
        timer.ResetTimer();
        timer.StopTimer();

        ResetCool();
        StartCool();
    }

    //-----------------------------------------------------

    public static SkillBase CreateSkill(Unit driver)
    {
        SkillBase skill = new DriverFireSkill( driver );
        skill.Init();
        return skill;
    }
}
