/*
 * Behavior tree action whose Execute returns FAILURE on every tick, with no other effect.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/False")]
public class FalseAction : RAINAction{
    public FalseAction(){
    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){
        return ActionResult.FAILURE;
	}
}
