/*
 * Stores a skill index from the node's expression into the behaviour-tree binder's
 * selectedSkillIndex, where the use-skill and reset-flag nodes read it; it always reports SUCCESS.
 * The binder is found once through the unit's ShooterAI.
 */
using UnityEngine;
using RAIN.Representation;

[RAIN.Action.RAINAction("Shooter/Select Skill Index")]
public class ShooterSelectSkillIndexAction : RAIN.Action.RAINAction
{
    public Expression skillIndex= new Expression();

    int _skillIndex;
    bool _init;
    Shooter _myUnit;
    ShooterAI _myAI;
    BTBinder_ShooterAI _btBind;
    float bulletRatio;

    public ShooterSelectSkillIndexAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if (!_init)
        {
            _Init(ai);
        }

        if ( _btBind != null )
        {
            _btBind.selectedSkillIndex = _skillIndex;
        }

        return ActionResult.SUCCESS;
    }

    void _Init(RAIN.Core.AI ai)
    {
        _init = true;

        _myUnit = ai.Body.GetComponent<Shooter>();
        if ( _myUnit != null )
        {
            _myAI = _myUnit.AI as ShooterAI;
        }

        if ( _myUnit != null )
        {
            _btBind = _myAI.behaviorTreeBinder;
        }

        if (skillIndex.IsValid)
        {
            // The expression is evaluated once, on the first tick, so later changes in working
            // memory are not seen; if it is invalid, the index stays 0.
            _skillIndex = skillIndex.Evaluate<int>(ai.DeltaTime, ai.WorkingMemory);
        }
    }
}
