using System;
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
using RAIN;

[RAINDecision]
public class ReverseSEQ : RAINDecision {	
    private int         _lastRunning;
	
	public ReverseSEQ()	{
    }

    public override void Start(RAIN.Core.AI ai){
		base.Start(ai);
        _lastRunning = 0;
    }

	public override ActionResult Execute(RAIN.Core.AI ai){
        ActionResult result = ActionResult.SUCCESS;

        // Resumes from the child that did not succeed last time; the position resets only in
        // Start.
        while (_lastRunning < _children.Count)
        {
            result = _children[_lastRunning].Run(ai);
            if (result != ActionResult.SUCCESS)
                break;
            _lastRunning++;
        }

        // RUNNING is reported as FAILURE as well, so the parent never sees this node running.
        if (result == ActionResult.FAILURE)
        {
            return ActionResult.SUCCESS;
        }
        else
            return ActionResult.FAILURE;
	}

	public override void Stop(RAIN.Core.AI ai){
        base.Stop(ai);
	}
}
