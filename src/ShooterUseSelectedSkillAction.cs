/*
 * RAIN action that uses the skill selected in the ShooterAI's binder and returns RUNNING until the
 * skill's end callback has fired and the shooter is idle. Components are cached on the first tick,
 * while the skill is re-read on each idle tick.
 */
using UnityEngine;





using RAIN.Core;

using RAIN.Action;













[RAINAction("Shooter/Use Seleced Skill")]
public class ShooterUseSelectedSkillAction : RAINAction
{

    bool _endSkill;

    bool _init = false;

    Shooter _myUnit;

    ShooterAI _myAI;

    BTBinder_ShooterAI _btBind;
    mfSkillBase _skill;

    ActionResult _ret = ActionResult.FAILURE;

    float bulletRatio = 0f;

    public ShooterUseSelectedSkillAction() : base()
    {

    }



    public override ActionResult Execute(AI ai)
    {
        if (_init == false)
            _Init(ai);

        // _endSkill is set by _OnEndSkill. Success also waits for IDLE, and clearing the flag lets
        // a later tick start the skill again.
        if (_endSkill && _myUnit.commander.sub.stateData.state == SHOOTER_STATE.IDLE)
        {
            _endSkill = false;
            _ret = ActionResult.SUCCESS;
        }
        else if (_btBind != null && _myUnit.commander.sub.stateData.state == SHOOTER_STATE.IDLE)
        {
            _skill = _btBind.GetSkill(_btBind.selectedSkillIndex);

            // The RUNNING check stops a second use while one is pending. The end callback is
            // attached before UseSkill_Net, and _OnEndSkill detaches it again. If the skill cannot
            // be used, the previous result is returned.
            if (_ret != ActionResult.RUNNING && _skill.CanUse(true) && _skill.commander.skillStateData.state != SKILL_STATE.DOSKILL)
            {
                _ret = ActionResult.RUNNING;

                _skill.endReqCallback += _OnEndSkill;
                _myUnit.player.skillManager.UseSkill_Net(_skill.skillKeyId);
            }
        }

        return _ret;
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
        if (_skill != null)
        {
            _skill = _btBind.GetSkill(_btBind.selectedSkillIndex);
        }
    }

    void _OnEndSkill()
    {
        _skill.endReqCallback -= _OnEndSkill;
        _endSkill = true;
    }


}
