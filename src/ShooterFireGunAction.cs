/*
 * Drives a shooter's trigger through a repeating burst cycle inside a RAIN behaviour tree. When
 * the aim is close enough to the target and a roll weighted by the ammo left passes, it releases
 * the trigger and waits a random pause, holds the trigger for a random burst length, then releases
 * it again. Two ticker timers carry the cycle between Execute calls: _BreakTime arms the pause
 * timer with _Fire, and _Fire arms the burst timer with _FireEnd, each disarming the other. Both
 * timers advance only inside _UpdateData, so the cycle moves forward only while the tree keeps
 * ticking this node.
 */
using UnityEngine;
using MAFIA;

[RAIN.Action.RAINAction("Shooter/Fire Shooter")]
public class ShooterFireGunAction : RAIN.Action.RAINAction
{
    public enum ShooterFireState
    {
        NONE,
        READY ,
        BREAKTIME,
        END,
        SHOOTING
    }
    /// <summary>
    /// Starts in READY so the first tick can begin a cycle; NONE is never assigned here and would
    /// fall to the default branch, which returns RUNNING.
    /// </summary>
    ShooterFireState    state = ShooterFireState.READY;

    BulletGun           unitGun;
    Shooter             myUnit;
    ShooterAI           myAI;
    UnityEngine.Transform      targetTransform;
    Unit                targetUnit;
    /// <summary>
    /// Fraction of rounds left in the magazine, refreshed each tick by _UpdateData; for example, 12
    /// of 30 rounds gives 0.4.
    /// </summary>
    float               bulletRatio;
    bool fire;

    Vector3             targetAimDirection      = Vector3.one;
    Vector3             aimDirectionVelocity    = Vector3.zero;

    /// <summary>
    /// Burst timer: how long the trigger stays held once _Fire arms it with _FireEnd.
    /// </summary>
    mfTicker fireSequentialTimer = new mfTicker();
    /// <summary>
    /// Pause timer: how long the trigger stays released before _Fire runs.
    /// </summary>
    mfTicker fireTermTimer = new mfTicker();

    public ShooterFireGunAction()
    {
    }
    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        // The unit and AI are looked up once and then cached on this node instance.
        if ( myUnit == null )
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }
        if ( myAI == null )
        {
            myAI = myUnit.AI as ShooterAI;
        }

        if ( myUnit == null || myAI == null )
        {
            return ActionResult.FAILURE;
        }

        // The gun is cached the first time one is selected, so a later change of selected gun is
        // not picked up.
        if ( unitGun == null && myUnit.gunManager.selectedGun != null )
        {
            unitGun = myUnit.gunManager.selectedGun as BulletGun;
        }

        // Timers advance before the crouch check, so a pending pause or burst keeps counting down
        // even on ticks that return FAILURE for crouching.
        _UpdateData(ai.DeltaTime);

        ActionResult    r = ActionResult.FAILURE;

        if ( myUnit.commander.stateData.state == SHOOTER_STATE.CROUCH )
        {
            return ActionResult.FAILURE;
        }

        switch(state)
        {
            // READY reports SUCCESS whether or not a cycle starts; a cycle only begins when the
            // aim is in range and the ammo roll passes.
            case ShooterFireState.READY:
                {
                    if ( IsInAimRange() )
                    {
                        if ( _EnoughBullet() )
                        {
                            _BreakTime();
                        }
                    }
                    r = ActionResult.SUCCESS;
                }
                break;

            case ShooterFireState.SHOOTING:
                r = ActionResult.RUNNING;
                break;

            // During the pause, r stays FAILURE until the pause timer calls _Fire.
            case ShooterFireState.BREAKTIME:
                break;

            // The finished burst is reported once as SUCCESS, and the node returns to READY for
            // the next cycle.
            case ShooterFireState.END:
                state = ShooterFireState.READY;
                r = ActionResult.SUCCESS;
                break;

            default:
                return r = ActionResult.RUNNING;
        }

        return r;
    }

    bool _UpdateData(float dt)
    {
        if ( unitGun != null )
        {
            bulletRatio = (float)unitGun.magazine.GetCurMagazineSize() / (float)unitGun.gunData.NowGunStat.magazineSize;
        }

        fireSequentialTimer.Update(dt);
        fireTermTimer.Update(dt);

        return false;
    }

    bool _EnoughBullet()
    {
        // The ratio is scaled to a 0–100 figure before the roll, so a fuller magazine passes a
        // larger value; 0.4 becomes 40.
        return MathUtil.GetTrueTrialProbability( bulletRatio * 100, 2);
    }

    void _BreakTime()
    {
        state = ShooterFireState.BREAKTIME;

        // The trigger is released first, so the pause begins with no fire held.
        myUnit.inputController.FireDetrigger();

        // The pause length is drawn between the personal-data minimum and maximum seconds.
        float nextFireTime = UnityEngine.Random.Range( myAI.shooterAIPersonalData.fireTermSecMin, myAI.shooterAIPersonalData.fireTermSecMax);

        fireTermTimer.SetCallBack(_Fire);
        fireTermTimer.Init(nextFireTime);
        fireTermTimer.StartTimer();

        // The burst timer is cleared so that a leftover _FireEnd callback cannot end the coming
        // burst early.
        fireSequentialTimer.SetCallBack(null);
        fireSequentialTimer.ResetTimer();
        fireSequentialTimer.StopTimer();
        
    }

    void _Fire()
    {
        state = ShooterFireState.SHOOTING;

        myUnit.inputController.FireTrigger();

        float nextFireTime = UnityEngine.Random.Range( myAI.shooterAIPersonalData.fireSequentialMin, myAI.shooterAIPersonalData.fireSequentialMax);

        fireSequentialTimer.SetCallBack(_FireEnd);
        fireSequentialTimer.Init(nextFireTime);
        fireSequentialTimer.StartTimer();

        // The pause timer is disarmed so _Fire does not run again during the burst.
        fireTermTimer.SetCallBack(null);
        fireTermTimer.ResetTimer();
        fireTermTimer.StopTimer();
    }

    void _FireEnd()
    {
        state = ShooterFireState.END;

        myUnit.inputController.FireDetrigger();

        // Both timers are cleared, leaving nothing armed until READY starts a new cycle.
        fireSequentialTimer.SetCallBack(null);
        fireSequentialTimer.ResetTimer();
        fireSequentialTimer.StopTimer();

        fireTermTimer.SetCallBack(null);
        fireTermTimer.ResetTimer();
        fireTermTimer.StopTimer();
    }

    bool IsInAimRange()
    {
        bool inRange = false;
        float aimRange = myAI.shooterAIPersonalData.aimRange;

        Vector3 nowAimDirection = myAI.targetter.GetNowAimDirection;
        Vector3 targetAimDDirection = myAI.targetter.GetTargetAimDirection;

        // Squared lengths are compared, so no square root is needed. With aimRange 0.1 the
        // threshold is 0.01, and directions that differ by 0.05 on one axis (0.0025) count as in
        // range.
        if( (nowAimDirection - targetAimDDirection).sqrMagnitude < ( aimRange * aimRange ))
        {
            inRange = true;
        }

        return inRange;
    }
}
