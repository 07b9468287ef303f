/*
 * Holds one skill charging row: condition, activation check, target and method codes plus the
 * charge amount.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterSkillCharging {
    public uint	ID;
	public uint	ChargeCondition;
	public uint	ChargeActivationCheck;
	public uint	ChargeTarget;
	public uint	ChargeMethod;
	public float ChargeValue;
}
}
