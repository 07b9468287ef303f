/*
 * Condition node that succeeds only when the shooter's commander reports the settled CROUCH state;
 * the transitional CROUCHING state fails.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/Is Crouch")]
public class ShooterIsCrouch : RAIN.Action.RAINAction
{
	bool _init;
	ShooterBase _shooterBase;

	public ShooterIsCrouch()
	{

	}

	public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
	{
		if (!_init)
		{
			_InitData(ai);
		}

		ActionResult result = ActionResult.FAILURE;

		if (_shooterBase.commander.stateData.state == SHOOTER_STATE.CROUCH)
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
