/*
 * Makes a shooter use whatever skill the behaviour-tree binder currently has selected, on every
 * tick this node runs. The binder is found once through the unit's ShooterAI, and the selected
 * skill is read from it on each Execute.
 */
using UnityEngine;
using MAFIA;

[RAIN.Action.RAINAction("Shooter/Use Skill ( Force )")]
public class ShooterForceUseSkillAction : RAIN.Action.RAINAction
{
    RAIN.Action.RAINAction.ActionResult _ret = ActionResult.FAILURE;

    bool _endSkill;
    bool _init;

    Shooter _myUnit;
    ShooterAI _myAI;
    BTBinder_ShooterAI _btBind;
    mfSkillBase _skill;

    float bulletRatio;

    public ShooterForceUseSkillAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if ( !_init )
        {
            _Init(ai);
        }

        if ( _btBind != null )
        {
            // The selected index is read fresh each tick, so a change made by the select-skill
            // node takes effect here on the next run.
            _skill = _btBind.GetSkill(_btBind.selectedSkillIndex);
            if ( _skill == null )
            {
                return ActionResult.FAILURE;
            }

            // The unit is told to stand and the trigger is released before the skill request is
            // sent by key id.
            ShooterCommandEx.cmd_Shooter_Stand(_myUnit, true);
            GunCommandEx.cmd_Gun_Detrigger(_myUnit.gunManager.selectedGun, false);

            _myUnit.player.skillManager.UseSkill_Net(_skill.skillKeyId);
        }

        // SUCCESS is returned after the request is sent, and also when no binder was found; only a
        // missing skill gives FAILURE.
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

        if ( _skill != null )
        {
            _skill = _btBind.GetSkill( _btBind.selectedSkillIndex );
        }
    }
}
