/*
 * Behavior tree decision that runs its children in order like a sequence but inverts the result.
 * It succeeds only when a child fails, and it fails when every child succeeds or when one is still
 * running.
 */
using System;
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINDecision]
public class ReverseSEQ : RAINDecision {	
    private int         _lastRunning;
	
	public ReverseSEQ()	{
    }

    public override void Start(RAIN.Core.AI ai){
		base.Start(ai);
        // The resume index is reset only here, so a running child is resumed on the next Execute
        // without rerunning the children before it.
        _lastRunning = 0;
    }

	public override ActionResult Execute(RAIN.Core.AI ai){
        ActionResult result = ActionResult.SUCCESS;

        while (_lastRunning < _children.Count)
        {
            result = _children[_lastRunning].Run(ai);
            if (result != ActionResult.SUCCESS)
                break;
            _lastRunning++;
        }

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
