/*
 * RAIN action that looks up and caches the body's Shooter component on any tick where none is
 * cached, and returns SUCCESS on every tick.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;

[RAINAction("Shooter/Update Shooter")]
public class ShooterUpdateAction : RAINAction
{
    Shooter myUnit;

    public ShooterUpdateAction() : base()
    {
    }


    public override ActionResult Execute(AI ai)
    {
        if (myUnit == null)
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }

        return ActionResult.SUCCESS;
    }
}
