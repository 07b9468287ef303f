/*
 * Spawns the configured prefab at the chosen effect position on the target, through the target's
 * effect manager, when all three are set.
 */
using UnityEngine;

public class BattleGunZoomEffect : MonoBehaviour
{
	[HideInInspector]	public BattleObject target;
	public BATTLE_EFFECT_POSITION_TYPE position;
	public GameObject prefab;

	public void Play()
	{
		if (prefab != null && target != null && target.effectManager != null)
			target.effectManager.CreateEffect(position, prefab);
	}
}
