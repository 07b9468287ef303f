using UnityEngine;

/// <summary>
/// Gives every enabled collider of a prop model a HitBox owned by the prop. A collider marked with
/// HitBoxDefenseType takes that defense type.
/// </summary>
public class DefaultHitboxGenerator : MonoBehaviour
{
	public void GenerateHitBox(Unit parent)
	{
		Collider[] cols = GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < cols.Length; i++)
		{
			if (!cols[i].enabled) continue;

			HitBox hitbox = cols[i].gameObject.GetComponent<HitBox>();
			if (hitbox == null)
			{
				hitbox = cols[i].gameObject.AddComponent<HitBox>();
			}

			HitBoxDefenseType defenseType = cols[i].gameObject.GetComponent<HitBoxDefenseType>();
			if (defenseType != null)
			{
				hitbox.defenseType = defenseType.defenseType;
			}
			hitbox.ratio = 1.0f;
			hitbox.Owner = parent;
		}
	}
}
