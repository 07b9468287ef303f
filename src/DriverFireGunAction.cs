/*
 * Behavior tree action that fires a driver unit's gun in bursts, using two ticking timers. A READY
 * tick releases the trigger and arms fireTermTimer for a random pause. When that pause expires,
 * _Fire presses the trigger and arms fireSequentialTimer for a random burst length. When the burst
 * expires, _FireEnd releases the trigger and sets END. The timers advance only through
 * _UpdateData, which Execute calls before its state switch.
 */
using UnityEngine;
using RAIN.Action;
using MAFIA;

[RAINAction( "Driver/Fire Gun" )]
public class DriverFireGunAction : RAINAction {
    private GunBase             driverGun;
    private Driver              myUnit;
    private DriverAI            myAI;

    private Transform           targetTransform;
    private float               bulletRatio;

    /// <summary>
    /// Execute maps READY and END to SUCCESS, SHOOTING and NONE to RUNNING, and BREAKTIME to
    /// FAILURE.
    /// </summary>
    public enum ShooterFireState {
        NONE = 0,
        READY,
        BREAKTIME,
        END,
        SHOOTING,
    };
    private ShooterFireState    state = ShooterFireState.READY;

    private Vector3             targetAimDirection = Vector3.one;
    private Vector3             aimDirectionVelocity = Vector3.zero;

    private bool                fire;

    private mfTicker            waitTimer           = new mfTicker();
    private mfTicker            fireSequentialTimer = new mfTicker();
    private mfTicker            fireTermTimer       = new mfTicker();

    public DriverFireGunAction(){     
    }

    public override ActionResult Execute(RAIN.Core.AI ai){

        if( null == this.myUnit ) {
            this.myUnit = ai.Body.GetComponent<Driver>();      
        }
        if( null == this.myAI ) {
            this.myAI = this.myUnit.AI as DriverAI;
        }   
        if( null == this.driverGun ) {
            this.driverGun = myUnit.gunManager.selectedGun;    
        }

        if( null == this.myUnit || null == this.myAI ) {
            return ActionResult.FAILURE;
        }

        _UpdateData( ai.DeltaTime );

        ActionResult actionResult = ActionResult.FAILURE;
        switch( this.state ) {
            case ShooterFireState.READY : {
                _BreakTime();
                // The first READY tick starts the pause and reports SUCCESS at once; the burst
                // itself plays out over later ticks.
                actionResult = ActionResult.SUCCESS;
                break;
            }
            case ShooterFireState.SHOOTING : {
                // Firing...
                actionResult = ActionResult.RUNNING;
                break;
            }
            case ShooterFireState.BREAKTIME : {
                break;
            }
            case ShooterFireState.END : {
                
                // END goes back to READY, so the following tick begins a new pause-and-burst
                // cycle.
                this.state = ShooterFireState.READY;
                actionResult = ActionResult.SUCCESS;
                break;
            }
            default : {
                return actionResult = ActionResult.RUNNING;
            }
        }

        return actionResult;
    }

    private bool _UpdateData( float dt ) {
        this.fireSequentialTimer.Update( dt );
        this.fireTermTimer.Update( dt );

        return false;
    }

    private void _BreakTime() {
        this.state = ShooterFireState.BREAKTIME;
        this.myUnit.inputController.FireDetrigger();

        // The pause length is drawn from fireTermSecMin to fireTermSecMax; for example, 1 and 3
        // give any float from 1 to 3.
        float breaktime = UnityEngine.Random.Range( this.myAI.driverAIPersonalData.fireTermSecMin, this.myAI.driverAIPersonalData.fireTermSecMax );

        this.fireTermTimer.SetCallBack( this._Fire );
        this.fireTermTimer.Init( breaktime );
        this.fireTermTimer.StartTimer();

        // The burst timer is cleared and stopped, so during BREAKTIME only the pause timer can
        // fire a callback.
        this.fireSequentialTimer.SetCallBack( null );
        this.fireSequentialTimer.ResetTimer();
        this.fireSequentialTimer.StopTimer();

    }

    private void _Fire() {
        this.state = ShooterFireState.SHOOTING;
        this.myUnit.inputController.FireTrigger();

        float time = UnityEngine.Random.Range( this.myAI.driverAIPersonalData.fireSequentialMin, this.myAI.driverAIPersonalData.fireSequentialMax );

        this.fireSequentialTimer.SetCallBack( this._FireEnd );
        this.fireSequentialTimer.Init( time );
        this.fireSequentialTimer.StartTimer();

        // Mirrors _BreakTime: the pause timer is disarmed while the burst timer runs.
        this.fireTermTimer.SetCallBack( null );
        this.fireTermTimer.ResetTimer();
        this.fireTermTimer.StopTimer();

    }

    /// <summary>
    /// Both timers are disarmed, so nothing advances until a later READY tick calls _BreakTime
    /// again.
    /// </summary>
    private void _FireEnd() {
        this.state = ShooterFireState.END;
        this.myUnit.inputController.FireDetrigger();

        this.fireSequentialTimer.SetCallBack( null );
        this.fireSequentialTimer.ResetTimer();
        this.fireSequentialTimer.StopTimer();

        this.fireTermTimer.SetCallBack( null );
        this.fireTermTimer.ResetTimer();
        this.fireTermTimer.StopTimer();
    }
}
