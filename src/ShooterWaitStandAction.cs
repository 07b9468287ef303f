/*
 * RAIN action that returns RUNNING while the shooter's state is anything other than STAND and
 * SUCCESS once it is STAND, so a tree can hold a branch until the unit reaches that state.
 */
using UnityEngine;





using RAIN.Core;

using RAIN.Action;













[RAINAction("Shooter/Wait until stand")]

public class ShooterWaitStandAction : RAINAction
{
    bool _endSkill;
    bool _init = false;
    Shooter _myUnit;
    ShooterAI _myAI;
    BTBinder_ShooterAI _btBind;

    ActionResult ret = ActionResult.FAILURE;

    float bulletRatio = 0f;

    public ShooterWaitStandAction() : base()
    {

    }



    public override ActionResult Execute(AI ai)
    {
        if (_init == false)
            _Init(ai);

        ActionResult act = ActionResult.FAILURE;

        // The state is read fresh on each tick and act is local, so the result goes back to
        // RUNNING whenever the shooter leaves STAND again.
        if(_myUnit.commander.stateData.state != SHOOTER_STATE.STAND)
        {
            act = ActionResult.RUNNING;
        }
        else
        {
            act = ActionResult.SUCCESS;
        }

        return act;
    }

    void _Init(AI ai)
    {
        _init = true;
        _myUnit = ai.Body.GetComponent<Shooter>();

        if (_myUnit != null)
        {
            _myAI = _myUnit.AI as ShooterAI;
            
        }

        if (_myUnit != null)
        {
            _btBind = _myAI.behaviorTreeBinder;
        }
    }
}
