/*
 * Marker component whose defense type MafiaCharacterHitboxGenerator copies onto the HitBox it
 * adds.
 */
using UnityEngine;
using MafiaPacket;

public class HitBoxDefenseType : MonoBehaviour {

	public DefenseTypeEnum defenseType;
}
