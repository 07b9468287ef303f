/*
 * RAIN action that, on each tick, caches the body's Shooter and its AI cast to ShooterAI wherever
 * they are not yet set, then returns SUCCESS.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;

[RAINAction("Shooter/Use Throwable Item")]
public class ShooterUseThrowableAction : RAINAction
{
    enum ShooterUseThowableActionState
    {
        READY,
        USEING,
        END
    }

    bool timeSwitch;
    float time;
    Shooter myUnit;
    ShooterAI myAI;
    ShooterUseThowableActionState state;


    public ShooterUseThrowableAction() : base()
    {
    }

    void SetShooterData(AI ai)
    {
        if (myUnit == null)
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }
        if (myAI == null)
        {
            // The as cast yields null when the unit's AI is not a ShooterAI, so the lookup repeats
            // on later ticks.
            myAI = myUnit.AI as ShooterAI;
        }
    }

    public override ActionResult Execute(AI ai)
    {
        SetShooterData(ai);

        return ActionResult.SUCCESS;
    }
}
