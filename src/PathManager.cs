using UnityEngine;

/// <summary>
/// Holds a map's car paths as its children, found by name. enableTrigger lets the waypoints raise
/// their trigger events (on only while a battle runs, off for a preview); enableFsmEvent lets them
/// send their FSM events, and is turned on by a PathFsmEnventEnabler or an FSM action.
/// </summary>
public class PathManager : MonoBehaviour
{
	public bool enableTrigger = false;
	public bool enableFsmEvent = false;

	public CarPath GetPathByName(string pathName)
	{
		CarPath[] paths = GetComponentsInChildren<CarPath>(true);
		for (int i = 0; i < paths.Length; i++)
		{
			if (paths[i].name == pathName)
				return paths[i];
		}
		return null;
	}
}
