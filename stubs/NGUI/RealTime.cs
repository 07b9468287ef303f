// Stand-in for NGUI: RealTime, time that ignores the time scale.
using UnityEngine;

public static class RealTime
{
	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}

	internal static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
