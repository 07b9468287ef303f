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

[RAINAction("Common/Check Var")]
public class CheckVar : RAINAction{
    public RAIN.Representation.Expression stateVar = new Expression();
    public CheckVar(){  
    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){   
          
        return ActionResult.SUCCESS;
	}
}
