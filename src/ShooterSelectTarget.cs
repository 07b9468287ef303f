/*
 * Asks the unit's AI sensor to pick a shooter target on every tick and always reports SUCCESS; the
 * sensor is looked up once and cached.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/SelectTarget Shooter")]
public class ShooterSelectTarget : RAIN.Action.RAINAction
{
    UnitAISensor mySensor;

    public ShooterSelectTarget()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if( mySensor == null)
        {
            mySensor = ai.Body.GetComponent<Unit>().AI.sensor;
        }

        mySensor.GetShooterTarget();

        return RAIN.Action.RAINAction.ActionResult.SUCCESS;
    }
}
