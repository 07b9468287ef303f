/*
 * RAIN condition that succeeds while the selected skill's charge ratio lies above a minimum and at
 * or below a maximum. It fails otherwise, and also when the skill or its charge action is missing.
 * Components, the skill and both bounds are resolved only on the first tick.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;

[RAINAction("Skill/Check Charging Var")]
public class SkillCheckChargingVar : RAINAction
{
    public Expression checkMinValue = new Expression();
    public Expression checkMaxValue = new Expression();


    bool _init = false;
    Shooter _myUnit;
    ShooterAI _myAI;
    BTBinder_ShooterAI _btBind;
    mfSkillBase _skill;

    float _checkMinVar = 0f;
    float _checkMaxVar = 0f;

    public SkillCheckChargingVar() : base()
    {
    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        if (_init == false)
            _Init(ai);

        if (_skill != null && _skill.chargeAction != null)
        {
            // Lower bound exclusive, upper bound inclusive: with bounds 0.5 and 1, a ratio of 0.5
            // fails and 1.0 succeeds.
            if (_skill.chargeAction.GetRatio() > _checkMinVar && _skill.chargeAction.GetRatio() <= _checkMaxVar)
            {
                return ActionResult.SUCCESS;
            }
        }

        return ActionResult.FAILURE;
    }

    void _Init(RAIN.Core.AI ai)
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
        if (_btBind != null)
        {
            _skill = _btBind.GetSkill(_btBind.selectedSkillIndex);
        }

        // Bounds are evaluated once, so later changes to the working memory they read are not
        // seen; an invalid expression leaves its bound at 0.
        if (checkMinValue.IsValid == true)
        {
            _checkMinVar = checkMinValue.Evaluate<float>(ai.DeltaTime, ai.WorkingMemory);
        }
        if (checkMaxValue.IsValid == true)
        {
            _checkMaxVar = checkMaxValue.Evaluate<float>(ai.DeltaTime, ai.WorkingMemory);
        }
    }
}
