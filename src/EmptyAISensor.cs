/*
 * Sensor that takes its targets from the owning shooter's gun manager instead of choosing them:
 * Update copies the gun manager's last target into target, and GetTarget prefers the current aim
 * target.
 */
using UnityEngine;

public class EmptyAISensor : UnitAISensor
{
	ShooterBase _OwnerShooter;

	public EmptyAISensor(AIBase Owner) : base(Owner)
	{

	}

	public override void Init()
	{
		
	}

	public override void Update(float dt)
	{
		_UpdateTarget();
	}

	public override Unit GetTarget()
	{
		if (_OwnerShooter != null && _OwnerShooter.gunManager != null) {
			if(_OwnerShooter.gunManager.aimTarget != null)
				return _OwnerShooter.gunManager.aimTarget;
		}

		// Without an aim target, the second list entry is returned when at least two exist,
		// otherwise the first, otherwise null.
		if (targets.Count > 1) {
			return targets[1];
		}
		else if (targets.Count > 0) {
			return targets[0];
		}
		
		return null;
	}
	
	protected override void _UpdateTarget()
	{
		// The owner shooter is resolved lazily, and only when the owner unit reports the SHOOTER
		// battle object type.
		if (_OwnerShooter == null) {
			if (OwnerUnitAI != null && OwnerUnitAI.OwnerUnit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER) {
				_OwnerShooter = OwnerUnitAI.OwnerUnit as ShooterBase;
			}
		}
		
		if (_OwnerShooter != null) {
			target = _OwnerShooter.gunManager._lastTarget;
		}
	}

}
