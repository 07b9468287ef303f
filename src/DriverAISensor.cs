/*
 * Sensor that copies its target from the sensor of the player's main shooter, and falls back to
 * its own selection when that gives no target.
 */
using UnityEngine;

public class DriverAISensor : UnitAISensor
{
	public UnitAISensor playerShooterAISensor;

	public DriverAISensor(AIBase Owner) : base(Owner)
	{

	}

	public override void Init()
	{

	}

	protected override void _UpdateTarget()
	{
		_SetPlayerShooterAISensor();

		if (playerShooterAISensor != null) {
			_SetTarget(playerShooterAISensor.GetTarget());
		}
		
		if (target == null) {
			_SelectTarget_Temp();
		}
	}

	private void _SetPlayerShooterAISensor()
	{
		// The main shooter's sensor is looked up once and then kept, so later changes of main
		// shooter are not picked up.
		if (playerShooterAISensor == null) {
			ShooterBase playerShooter = OwnerUnitAI.OwnerUnit.player.GetMainShooter();
			playerShooterAISensor = playerShooter.AI.sensor;
		}
	}

}
