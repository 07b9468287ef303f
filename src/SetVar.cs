using UnityEngine;
using RAIN.Core;
using RAIN.Action;
using RAIN.Motion;
using RAIN.Representation;
using RAIN.Navigation;
using RAIN.Navigation.Graph;
using RAIN.BehaviorTrees;
using RAIN.Serialization;
using RAIN.Memory;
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
