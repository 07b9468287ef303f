/*
 * Behavior tree action that always returns SUCCESS; Execute never reads its editor-exposed
 * stateVar expression.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/Check Var")]
public class CheckVar : RAINAction{
    public RAIN.Representation.Expression stateVar = new Expression();
    public CheckVar(){  
    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){   
          
        return ActionResult.SUCCESS;
	}
}
