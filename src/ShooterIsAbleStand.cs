/*
 * Condition node that succeeds when the shooter AI's crouch_stand value is 1, and fails for any
 * other value or when no ShooterAI is found.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/IsAbleStand")]
public class ShooterIsAbleStand : RAIN.Action.RAINAction
{
    Shooter myUnit;
    ShooterAI myAI;

    public ShooterIsAbleStand()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute( RAIN.Core.AI ai )
    {
        // The unit and AI are looked up on first use and then cached.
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

    bool _CanRun()
    {
        if ( myAI != null && myAI.shooterAIData.crouch_stand == 1)
        {
            return true;
        }
        return false;   
    }
}
