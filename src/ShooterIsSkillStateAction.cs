/*
 * Condition node that reports RUNNING while the shooter's sub-commander is in the SKILL state and
 * SUCCESS otherwise, so a tree can wait on it until a skill finishes.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/Is Doing Skill")]
public class ShooterIsSkillStateAction : RAIN.Action.RAINAction
{
    bool _init;
    ShooterBase _shooterBase;

    public ShooterIsSkillStateAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if (!_init)
        {
            _InitData(ai);
        }

        // SUCCESS is the default, so any sub-state other than SKILL, not only IDLE, ends the wait.
        ActionResult result = ActionResult.SUCCESS;

        // 스킬 상태인가? 
        if (_shooterBase.commander.sub.stateData.state == SHOOTER_STATE.SKILL)
        {
            result = ActionResult.RUNNING;
        }
        // 스킬이 끝났니..
        else if (_shooterBase.commander.sub.stateData.state == SHOOTER_STATE.IDLE)
        {
            result = ActionResult.SUCCESS;
        }

        return result;
    }

    void _InitData(RAIN.Core.AI ai)
    {
        _init = true;
        _shooterBase = ai.Body.GetComponent<ShooterBase>();
    }
}
