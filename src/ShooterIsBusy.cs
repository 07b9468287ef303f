/*
 * Condition node that succeeds while the shooter is changing posture, that is, in the STANDING or
 * CROUCHING state, and fails in every other state.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/Is Busy")]
public class ShooterIsBusy : RAIN.Action.RAINAction
{
	bool _init;
	ShooterBase _shooterBase;

	public ShooterIsBusy()
	{

	}

	public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
	{
		if (!_init)
		{
			_InitData(ai);
		}

		ActionResult result = ActionResult.FAILURE;

        if ( _shooterBase.commander.stateData.state == SHOOTER_STATE.STANDING 
            || _shooterBase.commander.stateData.state == SHOOTER_STATE.CROUCHING )
        {
            result = ActionResult.SUCCESS;
        }

		return result;
	}

	void _InitData(RAIN.Core.AI ai)
	{
		_init = true;
		// The ShooterBase component is fetched on the first Execute only and reused afterwards.
		_shooterBase = ai.Body.GetComponent<ShooterBase>();
	}
}
