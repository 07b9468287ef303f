/*
 * Behavior tree condition that succeeds while the shooter's commander reports the STAND state and
 * fails in any other state. Components are looked up once, on the first tick, and the result is
 * recomputed on every tick.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Shooter/Check stand")]
public class ShooterCheckStandAction : RAINAction{

	bool		_init = false; 
	private bool _endSkill = false;
	
	private     Shooter             _myUnit;
	private     ShooterAI           _myAI;
	private     BTBinder_ShooterAI  _btBind;
	private     float               bulletRatio;
	private ActionResult ret = ActionResult.FAILURE; 
    
	public ShooterCheckStandAction(){

    }


	public override ActionResult Execute(RAIN.Core.AI ai){
		if(!_init)
		{
			_Init(ai);
		}
        ActionResult new_ret = ActionResult.FAILURE;
        if( SHOOTER_STATE.STAND != _myUnit.commander.stateData.state ) {
            new_ret = ActionResult.FAILURE;
        } else {
            new_ret = ActionResult.SUCCESS;       
        }
        return new_ret;     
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
}
