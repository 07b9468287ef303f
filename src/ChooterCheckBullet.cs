/*
 * Behavior tree condition that succeeds when the shooter AI's data marks a reload as needed. It
 * fails otherwise, or when the unit or its ShooterAI cannot be found. The component and AI lookups
 * are cached after the first tick.
 */
using UnityEngine;
using RAIN.Action;
using MafiaDebug;
using MAFIA;

[RAINAction("Shooter/Check Bullet")] 
public class ChooterCheckBullet : RAINAction
{
    private Shooter                _myUnit;
    private ShooterAI              _myAI;
    private Transform               targetTransform;
    private float                   bulletRatio;

    private Vector3                 targetAimDirection = Vector3.one;
    private Vector3                 aimDirectionVelocity = Vector3.zero;

    public ChooterCheckBullet() {
           
    }


    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        if (_myUnit == null)
        {
            _myUnit = ai.Body.GetComponent<Shooter>();
        }

        if ( null == _myAI )
        {
            _myAI = _myUnit.AI as ShooterAI;
        }

        if( null == _myUnit || null == _myAI ) {
            return ActionResult.FAILURE;
        }
        if( _NeedReload() ) {
            return ActionResult.SUCCESS;
        }
        return ActionResult.FAILURE;

    }

    private bool    _NeedReload() {
        // Exact float comparison: only a reload value of exactly 1 counts, so 0.99 or 2 gives
        // false.
        return (1f == _myAI.shooterAIData.reload) ? true : false;

    }
}
