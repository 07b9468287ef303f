/*
 * Per-shooter tuning values; ShooterAI overwrites accuracy, aim speed, core rate and the fire
 * values from configuration.
 */
using UnityEngine;

[System.Serializable]
public class ShooterBaseAIPersonalData : UnitAIPersonalData
{
	public float fireTermSecMin = 0f;
	public float fireSequentialMin = 0f;

	public float fireTermSecMax = 0.5f;
	public float fireSequentialMax = 1.0f;

	public float accuracy = 0.5f;
	public float aimSpeed = 0.3f;

	[Range(0f, 1f)]
	public float targetCoreRate = 1.0f;
}
