/*
 * Behavior tree action that writes the string "stand" into working memory under the variable named
 * by stateVar, then always succeeds.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/Set Var")]
public class SetVar : RAINAction{
    public RAIN.Representation.Expression stateVar = new Expression();

    public SetVar(){

    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){
        ai.WorkingMemory.SetItem<string>(stateVar.VariableName, "stand");
        return ActionResult.SUCCESS;
	}
}
