/*
 * Behavior tree condition for a driver unit that succeeds only while the unit's commander reports
 * the STAND state.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Driver/Check User skill")]
public class DriverCheckUserSkillAction : RAINAction{
    private Driver                _myUnit;
    private DriverAI              _myAI;

    public DriverCheckUserSkillAction(){        
    }

    /// <summary>
    /// Caches the Driver component and its DriverAI on first use; later calls reuse them.
    /// </summary>
    private void SetShooterData( RAIN.Core.AI ai ) {
        if( _myUnit == null ) {
            _myUnit = ai.Body.GetComponent<Driver>();
        }

        if( _myAI == null ) {
            _myAI = _myUnit.AI as DriverAI;
        }     
    }

    public override ActionResult Execute( RAIN.Core.AI ai ) {

        SetShooterData( ai );

        ActionResult ar = ActionResult.FAILURE;

        if( SHOOTER_STATE.STAND == _myUnit.commander.stateData.state ) {
            ar = ActionResult.SUCCESS;
        }
        return ar;
    }    
}
