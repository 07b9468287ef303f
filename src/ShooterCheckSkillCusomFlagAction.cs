/*
 * Behavior tree condition that succeeds when the skill selected in the shooter's behavior tree
 * binder has its custom skill flag set and reports it can be used. The Shooter, ShooterAI and
 * binder are looked up once, on the first tick.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Shooter/Check Skill CutomFlag")]
public class ShooterCheckSkillCusomFlagAction : RAINAction{

	bool		_init = false; 
	
	private     Shooter             _myUnit;
	private     ShooterAI           _myAI;
	private     BTBinder_ShooterAI  _btBind;
	private     float               bulletRatio;
    private bool _activeSkill = false;

	public ShooterCheckSkillCusomFlagAction(){
    }


	public override ActionResult Execute(RAIN.Core.AI ai){
		    
		if(!_init)
		{
			_Init(ai);
		}

		if( _btBind != null )
		{
			// A null binder or a null skill at selectedSkillIndex falls through to FAILURE.
			mfSkillBase skill = _btBind.GetSkill( _btBind.selectedSkillIndex );

			if( skill != null )
			{
                if( skill.customSkillFlag == true )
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
	
	private void _Init(RAIN.Core.AI ai)
	{
        _init = true;

		_myUnit     = ai.Body.GetComponent<Shooter> ();

		if (_myUnit != null) 
		{
			_myAI   = _myUnit.AI as ShooterAI;
		}

		if (_myUnit != null) {
			_btBind  = _myAI.behaviorTreeBinder;
		}

    }


	private bool _ReadySkill(mfSkillBase skill)
	{  
        if( skill == null )
        return false;
           
        return skill.CanUse(true);
	}
}
