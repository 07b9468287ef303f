using UnityEngine;

/// <summary>
/// Picks the transform an AI unit aims at. Subclasses choose targetTransform in UpdateAim.
/// </summary>
public class AITargetter
{
	protected Unit myUnit;
	protected UnitAI myAI;
	protected Transform targetTransform;

	public virtual void Init(Unit unit)
	{
		myUnit = unit;
		myAI = unit.AI;
		targetTransform = null;
	}

	public virtual void UpdateAim(bool immediately = false)
	{
	}

	public Transform GetTargetTransform
	{
		get { return targetTransform; }
	}

	/// <summary>
	/// The direction the unit's gun aims now, normalized; zero when the unit has no gun.
	/// </summary>
	public Vector3 GetNowAimDirection
	{
		get {
			ShooterBase shooter = myUnit as ShooterBase;
			if (shooter == null || shooter.gunManager == null) {
				return Vector3.zero;
			}
			return shooter.gunManager.aimDirection.normalized;
		}
	}

	/// <summary>
	/// The normalized direction from the gun's muzzle to the target; the current aim when there is
	/// no target.
	/// </summary>
	public Vector3 GetTargetAimDirection
	{
		get {
			ShooterBase shooter = myUnit as ShooterBase;
			if (targetTransform == null || shooter == null || shooter.gunManager == null || shooter.gunManager.selectedGun == null) {
				return GetNowAimDirection;
			}
			Vector3 direction = targetTransform.position - shooter.gunManager.selectedGun.gunController.GetNowGunMuzzle().position;
			return direction.normalized;
		}
	}
}
