/*
 * Per-unit AI state holding danger, which the AI's setters keep in 0–1.
 */
using UnityEngine;

[System.Serializable]
public class UnitAIData
{
	[Range(0f, 1f)]
	public float danger;
}
