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

[RAINAction("Common/False")]
public class FalseAction : RAINAction{
    public FalseAction(){
    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){
        return ActionResult.FAILURE;
	}
}
