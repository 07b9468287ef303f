using System;

/// <summary>
/// Identifies one skill in a battle: the unit that owns it, the gun it belongs to (0 for a unit
/// skill) and the skill id. It is the key of mfSkillManager.nowSkills.
/// </summary>
[Serializable]
public struct mfSkillKeyId : IEquatable<mfSkillKeyId>
{
	public int UnitId;
	public uint gunId;
	public int skillId;

	public mfSkillKeyId(int unitId, uint gunId, int skillId)
	{
		this.UnitId = unitId;
		this.gunId = gunId;
		this.skillId = skillId;
	}

	public bool Equals(mfSkillKeyId other)
	{
		return UnitId == other.UnitId && gunId == other.gunId && skillId == other.skillId;
	}

	public override bool Equals(object obj)
	{
		return obj is mfSkillKeyId && Equals((mfSkillKeyId)obj);
	}

	public override int GetHashCode()
	{
		return (UnitId * 397 ^ (int)gunId) * 397 ^ skillId;
	}
}
