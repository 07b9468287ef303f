/*
 * Clears the customSkillFlag of the skill the behaviour-tree binder has selected, then always
 * reports SUCCESS. The binder is found once through the unit's ShooterAI. If the binder or the
 * skill is missing, nothing changes.
 */
using UnityEngine;
using MAFIA;

[RAIN.Action.RAINAction("Shooter/Reset Skill CutomFlag")]
public class ShooterResetSelectedSkillCusomFlagAction : RAIN.Action.RAINAction
{
    bool _init;
    Shooter _myUnit;
    ShooterAI _myAI;
    BTBinder_ShooterAI _btBind;
    float bulletRatio;
    bool _activeSkill;

    public ShooterResetSelectedSkillCusomFlagAction()
    {

    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        if (!_init)
        {
            _Init(ai);
        }

        if ( _btBind != null )
        {
            mfSkillBase tempSkill = _btBind.GetSkill( _btBind.selectedSkillIndex );

            // The flag is written only when it is set, so an already clear flag is left alone.
            if ( tempSkill != null && tempSkill.customSkillFlag)
            {
                tempSkill.customSkillFlag = false;
            }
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
    }
}
