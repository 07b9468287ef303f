/*
 * Behavior tree action that waits a random time read from the working-memory item "TimeVar", a
 * Vector2 of min and max seconds. It returns SUCCESS for exactly one tick when the wait ends and
 * FAILURE on every other tick. On the next Execute after that tick it draws a fresh time and
 * starts over.
 */
using UnityEngine;
using RAIN.Memory;
using RAIN.Action;
using MAFIA;

[RAINAction("Common/RandomTimer")]
public class RandomTimer : RAINAction{
    private bool                    startTimer = false;
    private RAINMemory              memory;
    private mfGolbalTimer           timer = new mfGolbalTimer();
    private ActionResult            result = ActionResult.FAILURE;
    public RandomTimer(){
	}
	
	public override ActionResult Execute(RAIN.Core.AI ai){
        if ( null == memory) {
            memory = ai.WorkingMemory;
        }

        if( null != memory && false == startTimer ) {
            Vector2 timeVar = memory.GetItem<Vector2>("TimeVar");
            float time = UnityEngine.Random.RandomRange( timeVar.x, timeVar.y );
            _StartTimer( time );
        }

        timer.Update();

        // SUCCESS is consumed here, so the result goes back to FAILURE right after being reported
        // once.
        if (result == ActionResult.SUCCESS) { 
            result = ActionResult.FAILURE;           
            return ActionResult.SUCCESS;
        }
        return result;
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
