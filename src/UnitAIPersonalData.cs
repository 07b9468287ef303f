/*
 * Per-unit tuning; sensitivity defaults to 0.5, and ShooterAI doubles it on each tick.
 */
using UnityEngine;

[System.Serializable]
public class UnitAIPersonalData
{
	[Range(0f, 1f)]
	public float sensitivity = 0.5f;
}
