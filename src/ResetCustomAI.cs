/*
 * Behavior tree action that resets the custom AI currently selected on the shooter's custom AI
 * controller. It succeeds when one is selected and fails when none is.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/Reset Custom AI")]
public class ResetCustomAI : RAINAction{
    private bool                    _init = false;
    private ShooterBase             _shooterBase = null;
    private ShooterAI               _myAI = null;

    private CustomAI                _customAI = null;

    public ResetCustomAI() {
    }

    public override ActionResult Execute(RAIN.Core.AI ai) {
        if( false == _init ) {
            _InitData( ai );
        }

        ActionResult ar = ActionResult.FAILURE;

        // Read fresh on each tick rather than cached, because Check Custom AI assigns this
        // selection on its own ticks.
        _customAI = _myAI.customAIController.selectedCustomAI;

        if( null != _customAI ) {
            _customAI.ResetData();
            ar = ActionResult.SUCCESS;
        }
        
        return ar;
    }

    private void _InitData( RAIN.Core.AI ai ) {
        _init = true;
        _shooterBase    = ai.Body.GetComponent<ShooterBase>();

        if( null != _shooterBase ) {
            _myAI = _shooterBase.AI as ShooterAI;
        }
    }
}
