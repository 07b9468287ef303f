/*
 * Adds a HitBox to every enabled collider under this object, including colliders on inactive
 * children, and sets the box's owner. An optional HitBoxDefenseType sets ratio 1.5 for
 * shooter-head and 1.0 for other types; without one, the box gets shooter-body and 1.0.
 */
using UnityEngine;

public class MafiaCharacterHitboxGenerator : MonoBehaviour
{
	void Awake() { }

	public void GenerateHitBox(Unit parent)
	{
		Collider[] cols = GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < cols.Length; i++)
		{
			if (!cols[i].enabled) continue;

			HitBox hitbox = cols[i].gameObject.AddComponent<HitBox>();

			// Use Defense Type 
			// DefShootHead
			var defenseType = cols[i].gameObject.GetComponent<HitBoxDefenseType>();
			if( null != defenseType && defenseType.defenseType == MafiaPacket.DefenseTypeEnum.DefShooterHead )
			{
				hitbox.ratio = 1.5f;
				hitbox.defenseType = defenseType.defenseType;
			}
			else if( null != defenseType )
			{
				hitbox.ratio = 1.0f;
				hitbox.defenseType = defenseType.defenseType;
			}
			else
			{
				hitbox.ratio = 1.0f;
				hitbox.defenseType = MafiaPacket.DefenseTypeEnum.DefShooterBody;
			}
			hitbox.Owner = parent;
		}
	}
}
