using System;
using UnityEngine;

/// <summary>
/// A position inside a battle packet, kept as three floats so the packet serializes on its own.
/// </summary>
[Serializable]
public struct BattlePacketVector3
{
	public float x;
	public float y;
	public float z;

	public void FromVector3(Vector3 v)
	{
		x = v.x;
		y = v.y;
		z = v.z;
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}
}
