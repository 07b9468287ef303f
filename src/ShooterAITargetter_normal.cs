/*
 * Aim logic for shooters: each update refreshes the cached gun when the slot changes, asks the
 * sensor for a target and points targetTransform at that target's core or body transform,
 * rerolling the choice at random real-time intervals.
 */
using UnityEngine;
using MAFIA;

public class ShooterAITargetter_normal : AITargetter
{
	private ShooterBase	myShooter;
	private ShooterBaseAI myShooterAI;

	private BulletGun unitGun;
	private Unit targetUnit;
	private GunSlot selectedGunSlot;

	private float _oldTime;
	private float _nextTargetCheckTime;
	private UNIT_TRANSFORM_TYPE _lastTargeType = UNIT_TRANSFORM_TYPE.UNIT_CORE;

	public override void Init(Unit unit)
	{
		base.Init(unit);

		myShooter = myUnit as ShooterBase;
		myShooterAI = myAI as ShooterBaseAI;
	}

	void _SetGun()
	{
		if (myShooter.gunManager != null && selectedGunSlot != myShooter.gunManager.GetNowGunSlot) {
			unitGun = myShooter.gunManager.selectedGun as BulletGun;
		}
	}

	void _AimTarget()
	{

		targetUnit = myShooter.AI.sensor.GetTarget();

		if (targetUnit != null) {
			
			// Both times start at zero, so the first call rerolls at once; after that the choice
			// is kept for a random 0–5 s of unscaled real time.
			if (_oldTime + _nextTargetCheckTime < Time.realtimeSinceStartup) {
				_nextTargetCheckTime = Random.Range(0f, 5f);
				_oldTime = Time.realtimeSinceStartup;
				// Example: a targetCoreRate of 0.7 picks the core about 70% of the time; a rate of
				// 1 or more always picks the core.
				if (myShooterAI.shooterBaseAIPersonalData.targetCoreRate < 1f) {
					float random = Random.Range(0f, 1f);
					if (random < myShooterAI.shooterBaseAIPersonalData.targetCoreRate) {
						_lastTargeType = UNIT_TRANSFORM_TYPE.UNIT_CORE;
					}
					else {
						_lastTargeType = UNIT_TRANSFORM_TYPE.UNIT_BODY;
					}
				}
				else {
					_lastTargeType = UNIT_TRANSFORM_TYPE.UNIT_CORE;
				}
			}

			// With no target, targetTransform keeps its last value.
			targetTransform = targetUnit.GetTargetTranform(_lastTargeType);
		}
	}

	public override void UpdateAim(bool immediately = false)
	{
		_SetGun();
		_AimTarget();
	}

}
