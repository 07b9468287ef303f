/*
 * Plays the evolve effect on every material part at once and moves each effect toward a shared
 * target. On the first call it creates one effect per pivot; later calls reuse them.
 */
using UnityEngine;
using System.Collections;

public class GunPartsEvolveMaterial : MonoBehaviour
{
	public GunPartsEvolveEffect evolveMaterialEffect;
	public GameObject pivotMoveTarget;
	public GameObject[] pivotMaterialParts;

	private GunPartsEvolveEffect[] evolveEffect;

	public IEnumerator PlayEvolve()
	{
		if (evolveEffect == null)
		{
			evolveEffect = new GunPartsEvolveEffect[pivotMaterialParts.Length];
			
			for (int i = 0; i < pivotMaterialParts.Length; ++i)
			{
				evolveEffect[i] = Instantiate(evolveMaterialEffect);
				PluginUtil.AttachGameObject(evolveEffect[i].transform, pivotMaterialParts[i].transform);
			}
		}

		for (int i = 0; i < evolveEffect.Length; ++i)
		{
			StartCoroutine(evolveEffect[i].PlayShining());
			// Each effect is reset onto its pivot before tweening, so repeated plays start from
			// the same place.
			evolveEffect[i].transform.localPosition = Vector3.zero;
			TweenPosition.Begin(evolveEffect[i].gameObject, evolveEffect[i].particleShiningPrefab.duration, pivotMoveTarget.transform.position, true);
		}

		// The wait is the sum of the first effect's three prefab durations, matching the three
		// waits in PlayShining.
		yield return new WaitForSeconds(
				evolveEffect[0].particleShiningPrefab.duration +
				evolveEffect[0].particleChargingPrefab.duration +
				evolveEffect[0].particleChargingEndPrefab.duration);
	}
}
