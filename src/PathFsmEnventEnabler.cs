using UnityEngine;

/// <summary>
/// Put on a waypoint, it turns the path's FSM events on when a car enters that waypoint, so the
/// waypoint's own events and those after it are sent.
/// </summary>
public class PathFsmEnventEnabler : MonoBehaviour
{
	public void SetEnable(bool enable)
	{
		PathManager pathManager = Singleton<PathManagerGetter>.Instance.pathManager;
		if (pathManager != null)
			pathManager.enableFsmEvent = enable;
	}
}
