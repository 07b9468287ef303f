/*
 * Condition node that succeeds only when the shooter's commander reports the settled STAND state;
 * STANDING and every other state fail.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/Is Stand")]
public class ShooterIsStand : RAIN.Action.RAINAction
{
	bool _init;
	ShooterBase _shooterBase;

	public ShooterIsStand()
	{

	}

	public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
	{
		if (!_init)
		{
			_InitData(ai);
		}

		ActionResult result = ActionResult.FAILURE;

		if (_shooterBase.commander.stateData.state == SHOOTER_STATE.STAND)
		{
			result = ActionResult.SUCCESS;
		}

		return result;
	}

	void _InitData(RAIN.Core.AI ai)
	{
		_init = true;
		// Looked up once, on the first Execute.
		_shooterBase = ai.Body.GetComponent<ShooterBase>();
	}
}
