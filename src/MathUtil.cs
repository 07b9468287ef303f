using UnityEngine;

public static class MathUtil
{
	/// <summary>
	/// True when point lies inside the sphere around center that reaches surfacePoint.
	/// </summary>
	public static bool isInShpere(Vector3 center, Vector3 surfacePoint, Vector3 point)
	{
		return (point - center).sqrMagnitude < (surfacePoint - center).sqrMagnitude;
	}

	/// <summary>
	/// One trial that comes true with the given percent chance, resolved to decimalPlaces digits
	/// after the point (e.g. 12.34 percent with 2).
	/// </summary>
	public static bool GetTrueTrialProbability(float percent, int decimalPlaces)
	{
		int scale = (int)Mathf.Pow(10f, decimalPlaces);
		return Random.Range(0, 100 * scale) < (int)(percent * scale);
	}
}
