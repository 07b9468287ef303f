/*
 * Behavior tree condition that succeeds when the shooter's selected gun sits in the slot given by
 * the gunSlotId expression. The expression is evaluated once, on the first tick, and cast from int
 * to GunSlot.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;

[RAINAction("Shooter/Check Gun slot num")]
public class ShooterCheckGunSlotAction : RAINAction {
    private bool            _init = false;
    private ShooterBase      _shooterBase;
    public Expression       gunSlotId = new Expression();
    private GunSlot         gunslot;

    public ShooterCheckGunSlotAction() {
    }


    public override ActionResult Execute(RAIN.Core.AI ai) {
        if( false == _init ) {
            _InitData( ai );
        }
        // Fails when the ShooterBase or its gun manager is missing. An invalid expression leaves
        // gunslot at the enum's default value.
        if( null != _shooterBase && null != _shooterBase.gunManager && _shooterBase.gunManager.selectedGun.slot == gunslot ) {
            return ActionResult.SUCCESS;
        }
        return ActionResult.FAILURE;
    }

    private void _InitData( RAIN.Core.AI ai ) {
        _init = true;
        
        _shooterBase = ai.Body.GetComponent<ShooterBase>();

        if( true == gunSlotId.IsValid ) {
            gunslot = (GunSlot)gunSlotId.Evaluate<int>( ai.DeltaTime, ai.WorkingMemory );
        }
    }
}
