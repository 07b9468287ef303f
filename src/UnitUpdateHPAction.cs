/*
 * RAIN action that writes the unit's current HP ratio into AI working memory as a float under
 * "HPRatio" on each tick once health is found, and returns SUCCESS every time.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;
using RAIN.Memory;

[RAINAction("Unit/UpdateHP")]
public class UnitUpdateHPAction : RAINAction
{
    Unit myUnit;
    HealthSystem health;

    RAINMemory memory;
    

    public UnitUpdateHPAction() : base()
    {
    }


    public override ActionResult Execute(AI ai)
    {
        _SetMembers(ai);
        if (memory != null && myUnit != null && health != null)
        {
            memory.SetItem("HPRatio", myUnit.health.GetCurrentHPRatio, typeof(float));
        }



        return ActionResult.SUCCESS;
    }

    bool _SetMembers(AI ai)
    {
        if (myUnit == null)
        {
            myUnit = ai.Body.GetComponent<Unit>();
        }

        // Memory is captured together with the health reference, so until the unit has a health
        // component neither is set and nothing is written.
        if (health == null && myUnit.health != null)
        {

            health = myUnit.health;
            memory = ai.WorkingMemory;
        }

        return false;
    }
}
