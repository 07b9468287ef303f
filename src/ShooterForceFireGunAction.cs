/*
 * Forces a shooter to keep firing for a duration set on the tree node, reporting RUNNING until
 * that time passes and SUCCESS once it is over. On the first tick in READY, it pulls the trigger,
 * arms timer with _EndFire for the whole duration and starts tick, whose callback _Fire toggles
 * the trigger on and off. In FIRE, both timers are advanced by the AI's delta time. When timer
 * calls _EndFire the state moves to END, and the next tick releases the trigger and returns to
 * READY.
 */
using UnityEngine;
using MAFIA;

[RAIN.Action.RAINAction("Shooter/Fire Gun Force(float:ForceFireTime)")]
public class ShooterForceFireGunAction : RAIN.Action.RAINAction
{
    /// <summary>
    /// Node parameter holding the fire duration in seconds; its text is parsed once in _Init.
    /// </summary>
    public RAIN.Representation.Expression doingTime = new RAIN.Representation.Expression();

    private float time;
    private bool _init;

    private Shooter _myUnit;
    private ShooterAI _myAI;
    private BulletGun _unitGun;
    private BTBinder_ShooterAI _btBind;
    /// <summary>
    /// True while _Fire has the trigger held; it flips on every _Fire call.
    /// </summary>
    private bool _trigger;

    /// <summary>
    /// Measures the whole forced-fire duration.
    /// </summary>
    mfTimer timer = new mfTimer();
    /// <summary>
    /// Paces the trigger pulses through _Fire.
    /// </summary>
    mfTimer tick = new mfTimer();

    public enum ShooterForceFireGunState
    {
        NONE,
        READY,
        FIRE,
        END,
    }
    ShooterForceFireGunState state = ShooterForceFireGunState.READY;

    public ShooterForceFireGunAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if ( !_init )
        {
            _Init(ai);
        }

        ActionResult    r = ActionResult.FAILURE;

        switch(state)
        {
            case ShooterForceFireGunState.READY:
                {
                    GunCommandEx.cmd_Gun_Trigger(_myUnit.gunManager.selectedGun, false);

                    timer.Init(time);
                    timer.StartTimer();
                    timer.SetCallBack(_EndFire);

                    state = ShooterForceFireGunState.FIRE;
                    r = ActionResult.RUNNING;

                    tick.Init(0.1f);
                    tick.SetCallBack(_Fire);
                    tick.StartTimer();
                    tick.CallBackFnEveyTick();
                }
                break;

            case ShooterForceFireGunState.FIRE:
                {
                    tick.Update(ai.DeltaTime);
                    timer.Update(ai.DeltaTime);
                    r = ActionResult.RUNNING;
                }
                break;

            // The trigger is released one tick after _EndFire, because _EndFire only changes the
            // state.
            case ShooterForceFireGunState.END:
                {
                    GunCommandEx.cmd_Gun_Detrigger(_myUnit.gunManager.selectedGun, false);

                    state = ShooterForceFireGunState.READY;
                    r = ActionResult.SUCCESS;
                }
                break;
        }

        return r;
    }

    /// <summary>
    /// _Fire re-arms tick for itself on every call. This gives a repeating pattern: the trigger is
    /// held for 0.1 s, then released for 0.03 s, about 7.7 pulses per second.
    /// </summary>
    void _Fire()
    {
        if ( !_trigger )
        {
            _trigger = true;

            GunCommandEx.cmd_Gun_Trigger(_myUnit.gunManager.selectedGun, false);

            tick.Init(0.1f);
            tick.ResetCallback();
            tick.SetCallBack(_Fire);
            tick.StartTimer();
        }
        else
        {
            _trigger = false;

            GunCommandEx.cmd_Gun_Detrigger(_myUnit.gunManager.selectedGun, false);

            tick.Init(0.03f);
            tick.ResetCallback();
            tick.SetCallBack(_Fire);
            tick.StartTimer();
        }
    }

    void _EndFire()
    {
        state = ShooterForceFireGunState.END;
    }

    void _Init(RAIN.Core.AI ai)
    {
        // The flag is set first, so _Init runs only once even if the lookups below find nothing.
        _init = true;

        _myUnit = ai.Body.GetComponent<Shooter>();
        if ( _myUnit != null )
        {
            _myAI = _myUnit.AI as ShooterAI;
        }

        if ( _myUnit != null )
        {
            _btBind = _myAI.behaviorTreeBinder;
        }

        if ( doingTime.IsValid)
        {
            // The expression's text is converted with Convert.ToSingle, so "2.5" gives 2.5
            // seconds; when the expression is not valid, time stays 0.
            time = System.Convert.ToSingle(doingTime.ToString());
        }
    }
}
