/*
 * Condition node that succeeds only when the shooter's settled posture pairs with its AI's
 * crouch_stand value: crouched with value 1, or standing with value 0. Transitional postures and
 * every other pairing fail.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/IsAbleToAction")]
public class ShooterIsAbleToAction : RAIN.Action.RAINAction
{
    Shooter myUnit;
    ShooterAI myAI;

    public ShooterIsAbleToAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute( RAIN.Core.AI ai )
    {
        if ( myUnit == null )
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }
        if ( myAI == null )
        {
            myAI = myUnit.AI as ShooterAI;
        }

        return _CanRun() ? ActionResult.SUCCESS : ActionResult.FAILURE;
    }

    /// <summary>
    /// The commander's state is read on each call, and both branches also require myAI, so a
    /// missing AI fails.
    /// </summary>
    bool _CanRun()
    {
        if ( myUnit.commander.stateData.state == SHOOTER_STATE.CROUCH)
        {
            if (myAI != null && myAI.shooterAIData.crouch_stand == 1)
            {
                return true;
            }
        }
        else if ( myUnit.commander.stateData.state == SHOOTER_STATE.STAND)
        {
            if (myAI != null && myAI.shooterAIData.crouch_stand == 0)
            {
                return true;
            }
        }
        return false;   
    }

}
