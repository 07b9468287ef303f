/*
 * Makes a shooter crouch, either at once or after a random spell of bobbing up and down. On the
 * first tick it releases the trigger, presses crouch and rolls against the AI's phycho value. A
 * roll above that value goes straight to HIDING. Otherwise WARIGARI arms a ticker with
 * _CheckWarigari, which toggles posture a random number of times before pressing crouch and
 * switching to HIDING. HIDING reports RUNNING until the commander reaches CROUCH, then SUCCESS,
 * and returns to READY for the next use.
 */
using UnityEngine;

using MAFIA;

[RAIN.Action.RAINAction("Shooter/SitDown Shooter")]
public class ShooterSitDownAction : RAIN.Action.RAINAction
{
    enum ShooterSitDownActionState
    {
        READY,
        HIDING,
        WARIGARI
    }
    /// <summary>
    /// Defaults to READY, the enum's first value.
    /// </summary>
    ShooterSitDownActionState state;

    Shooter myUnit;
    ShooterAI myAI;

    mfTicker fireTermTimer = new mfTicker();
    int warigari_num;
    float warigari_time;

    public ShooterSitDownAction()
    {
    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if ( myUnit == null )
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }

        if ( myAI == null )
        {
            myAI = myUnit.AI as ShooterAI;
        }

        ActionResult    r = ActionResult.FAILURE;

        switch(state)
        {
            case ShooterSitDownActionState.READY:
                {
                    myUnit.inputController.FireDetrigger();

                    myUnit.inputController.CrouchPressed();

                    r = ActionResult.RUNNING;
             
                    // 소심한 넘이 숨었다...
                    float    fearful = UnityEngine.Random.Range( 0.0f, 1.0f);
                    if ( myAI.shooterAIPersonalData.phycho < fearful )
                    {// 그냥 숨음
                        state = ShooterSitDownActionState.HIDING;
                    }
                    else
                    {// 구라침.
                        state = ShooterSitDownActionState.WARIGARI;

                        // Unity's integer Range excludes the maximum, so phycho 0.5 gives Range(1,
                        // 5), a count of 1 to 4.
                        warigari_num = UnityEngine.Random.Range(1, (int)(myAI.shooterAIPersonalData.phycho * 10) );
                        warigari_time = UnityEngine.Random.Range(0.05f, 0.4f);

                        fireTermTimer.SetCallBack(_CheckWarigari);
                        fireTermTimer.Init(warigari_time);
                        fireTermTimer.StartTimer();
                    }

                    r = ActionResult.RUNNING;
                }
                break;

            case ShooterSitDownActionState.HIDING:
                {
                    if ( myUnit.commander.stateData.state == SHOOTER_STATE.CROUCH )
                    {
                        state = ShooterSitDownActionState.READY;
                        r = ActionResult.SUCCESS;
                    }
                    else
                    {
                        r = ActionResult.RUNNING;
                    }
                }
                break;

            case ShooterSitDownActionState.WARIGARI:
                {
                    // The ticker is advanced with Time.deltaTime rather than the AI's delta time.
                    fireTermTimer.Update( Time.deltaTime);

                    r = ActionResult.RUNNING;
                }
                break;

            default:
                {
                    r = ActionResult.FAILURE;
                }
                break;
        }

        return r;
    }

    void _CheckWarigari()
    {
        // Each callback uses up one count, so a count of n gives n - 1 posture toggles, and a
        // count of 1 crouches straight away.
        warigari_num--;

        if ( warigari_num > 0)
        {
            if ( myUnit.commander.stateData.state == SHOOTER_STATE.CROUCHING || myUnit.commander.stateData.state == SHOOTER_STATE.CROUCH )
            {
                myUnit.inputController.UncrouchPressed();
            }
            else if ( myUnit.commander.stateData.state == SHOOTER_STATE.STANDING || myUnit.commander.stateData.state == SHOOTER_STATE.STAND )
            {
                myUnit.inputController.CrouchPressed();
            }

            // Each interval is a ±30% jitter of the previous one, so 0.2 s becomes 0.14 to 0.26 s,
            // and the drift compounds from call to call.
            warigari_time = UnityEngine.Random.Range(warigari_time *0.7f, warigari_time*1.3f);
            fireTermTimer.Init(warigari_time);
            fireTermTimer.StartTimer();
        }
        else
        {
            fireTermTimer.StopTimer();
            // Crouch is pressed last so the shooter ends down, whatever posture the final toggle
            // left.
            myUnit.inputController.CrouchPressed();
            state = ShooterSitDownActionState.HIDING;
        }
    }
}
