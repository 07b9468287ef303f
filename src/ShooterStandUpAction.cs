/*
 * Makes a shooter stand up in two steps. The first tick issues a stand command and moves to
 * STANDING. Later ticks report RUNNING until the commander reaches STAND, then report SUCCESS and
 * reset to READY so the node can run again. The node fails when the Shooter or its ShooterAI
 * cannot be found.
 */
using UnityEngine;

using MAFIA;

[RAIN.Action.RAINAction("Shooter/StandUp Shooter")]
public class ShooterStandUpAction : RAIN.Action.RAINAction
{
    enum ShooterStandUpActionState
    {
        READY,
        STANDING,
    }
    /// <summary>
    /// Defaults to READY, the enum's first value.
    /// </summary>
    ShooterStandUpActionState state;

    Shooter myUnit;
    ShooterAI myAI;

    public ShooterStandUpAction()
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

        if ( myUnit == null || myAI == null )
        {
            return ActionResult.FAILURE;
        }

        ActionResult    r = ActionResult.FAILURE;

        switch(state)
        {
            case ShooterStandUpActionState.READY:
                {
                    // The stand command is sent only once per use; STANDING only polls the
                    // commander's state.
                    ShooterCommandEx.cmd_Shooter_Stand(myUnit, false);

                    state = ShooterStandUpActionState.STANDING;

                    r = ActionResult.RUNNING;
                }
                break;

            case ShooterStandUpActionState.STANDING:
                {
                    if ( myUnit.commander.stateData.state == SHOOTER_STATE.STAND )
                    {
                        state = ShooterStandUpActionState.READY;
                        r = ActionResult.SUCCESS;
                    }
                    else
                    {
                        r = ActionResult.RUNNING;
                    }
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

}
