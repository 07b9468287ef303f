/*
 * Behavior tree action that waits a random time. Min and max seconds are evaluated once from
 * editor expressions. Each cycle then draws a random duration, reports FAILURE while the timer
 * runs, and returns SUCCESS for the single tick after it ends.
 */
using System;
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/Random Wait")]
public class RandomWait : RAINAction{
    private bool                    _init = false;

    public RAIN.Representation.Expression   waitMinTime    = new Expression(); 
    public RAIN.Representation.Expression   waitMaxTime    = new Expression(); 

    private float                   waitMinSec         = 0f;
    private float                   waitMaxSec         = 0f;
    private float                   waitRandomTime     = 0f;
    private bool                    startTimer         = false;

    private mfGolbalTimer           timer = new mfGolbalTimer();
    private ActionResult            result = ActionResult.FAILURE;

    public RandomWait() {
    }

    public override ActionResult Execute(RAIN.Core.AI ai) {
        if( false == _init ) {
            _InitData( ai );
        }
        // Restarts only when idle, meaning the result is FAILURE and no timer is running. This is
        // the case on the first tick and on the tick after a SUCCESS was returned.
        if( ActionResult.FAILURE == result && false == startTimer )  {
            _RestartTimer();
        }

        timer.Update();
        if (result == ActionResult.SUCCESS) { 
            result = ActionResult.FAILURE;           
            return ActionResult.SUCCESS;
        }
        return result;
    }

    /// <summary>
    /// The expressions are evaluated only once, so later changes to the memory values they
    /// reference do not change the wait range. An invalid expression leaves its bound at 0.
    /// </summary>
    private void _InitData( RAIN.Core.AI ai ) {
        _init = true;

        if( true == waitMinTime.IsValid ) {
            waitMinSec = waitMinTime.Evaluate<float>( ai.DeltaTime, ai.WorkingMemory );
        }
        if( true == waitMaxTime.IsValid ) {
            waitMaxSec = waitMaxTime.Evaluate<float>( ai.DeltaTime, ai.WorkingMemory );
        }

    }

    private void _RestartTimer() {
        waitRandomTime = UnityEngine.Random.Range( this.waitMinSec , this.waitMaxSec );
        _StartTimer( waitRandomTime );
    }

    private void _StartTimer( float time )   {
        startTimer = true;
        timer.Init( time );
        timer.StartTimer();
        timer.SetCallBack( _EndTimer );
        result = ActionResult.FAILURE;
    }


    private void _EndTimer() {
        timer.StopTimer();
        startTimer = false;
        result = ActionResult.SUCCESS;  

    }
}
