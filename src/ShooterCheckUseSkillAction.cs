/*
 * Behavior tree condition that succeeds when the binder's selected skill is ACTIVE or
 * PASSIVE_ACTIVE, reports it can be used, and the commander's sub state is IDLE. A missing binder
 * or skill, any other skill type, or a non-IDLE sub state gives FAILURE.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Shooter/Check Skill")]
public class ShooterCheckUseSkillAction : RAINAction{

	bool		_init		= false;
	
	private     Shooter             _myUnit;
	private     ShooterAI           _myAI;
	private     BTBinder_ShooterAI  _btBind;
	private     float               bulletRatio;
    private bool _activeSkill = false;

	public ShooterCheckUseSkillAction(){

    }


	public override ActionResult Execute(RAIN.Core.AI ai){
		    
		if(!_init)
		{
			_Init(ai);
		}

		if( _btBind != null )
		{
			mfSkillBase skill = _btBind.GetSkill( _btBind.selectedSkillIndex );

			if( skill != null )
			{
                if(skill.skillData.skillType == SKILL_ACTION_TYPE.ACTIVE || skill.skillData.skillType == SKILL_ACTION_TYPE.PASSIVE_ACTIVE)
				{
                    if( _ReadySkill( skill ) )
                    {
					    
                        return ActionResult.SUCCESS;
                    }
                }
			}
		}
		
		return ActionResult.FAILURE;
	}
	
	private void _Init(RAIN.Core.AI ai) {
        _init = true;
        _myUnit     = ai.Body.GetComponent<Shooter>();
		if( null != _myUnit ) 		    {
			_myAI   = _myUnit.AI as ShooterAI;
		}
		if( null != _myUnit ) {
			_btBind  = _myAI.behaviorTreeBinder;
		}
    }


	private bool _ReadySkill( mfSkillBase skill )	{  
        if(skill == null) {
            return false;
        }
        // The non-short-circuit & evaluates both sides, so the sub state is read even when CanUse
        // returns false; both must hold for a true result.
        return ( true == skill.CanUse(true) & _myUnit.commander.sub.stateData.state == SHOOTER_STATE.IDLE );
    }
}
