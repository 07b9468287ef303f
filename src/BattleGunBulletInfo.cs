/*
 * Serializable pair of a bullet index and its damage type, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class BattleGunBulletInfo
{
	public int index;
	public BULLET_DAMAGE_TYPE bulletDamageType;

	public BattleGunBulletInfo( int bulletIndex, BULLET_DAMAGE_TYPE damageType )
	{
		index = bulletIndex;
		bulletDamageType = damageType;
	}
}
