/*
 * Serializable settings: a hit count, the next-SE slot to cast after hits, and the expected object
 * type.
 */
using System;
using UnityEngine;

[Serializable]
public class mfSEActionBehaviour_SendSE_Me_BulletHittedTarget_Data {
	//命中目标多少次 才发动Send Dealy
	public int count;
	//命中后施放ID对应SE
	public MAFIA.NEXT_SE_SLOT castActionSlot;


	public MAFIA.BATTLE_OBJECT_TYPE myType = MAFIA.BATTLE_OBJECT_TYPE.SHOOTER;
}
