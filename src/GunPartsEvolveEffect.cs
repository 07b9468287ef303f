/*
 * Plays a three-stage evolve effect: shining, then charging, then charge-end, waiting out each
 * particle system's duration in turn. Awake instantiates all three systems from their prefabs and
 * attaches them under this object, so PlayShining relies on Awake having run.
 */
using UnityEngine;
using System.Collections;

public class GunPartsEvolveEffect : MonoBehaviour
{
	public ParticleSystem particleShiningPrefab;
	public ParticleSystem particleChargingPrefab;
	public ParticleSystem particleChargingEndPrefab;
	private ParticleSystem particleShining;
	private ParticleSystem particleCharging;
	private ParticleSystem particleChargingEnd;

	private void Awake()
	{
		particleShining = Instantiate(particleShiningPrefab);
		PluginUtil.AttachGameObject(particleShining.transform, this.transform);

		particleCharging = Instantiate(particleChargingPrefab);
		PluginUtil.AttachGameObject(particleCharging.transform, this.transform);

		particleChargingEnd = Instantiate(particleChargingEndPrefab);
		PluginUtil.AttachGameObject(particleChargingEnd.transform, this.transform);
	}

	public IEnumerator PlayShining()
	{
		particleShining.Play();
		yield return new WaitForSeconds(particleShining.duration);

		particleCharging.Play();
		yield return new WaitForSeconds(particleCharging.duration);
		// Charging is stopped explicitly before the end burst starts.
		particleCharging.Stop();
		particleChargingEnd.Play();

		yield return new WaitForSeconds(particleChargingEnd.duration);
	}
}
