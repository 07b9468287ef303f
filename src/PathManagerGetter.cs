using UnityEngine;

/// <summary>
/// Reaches the loaded map's PathManager; null while no map with paths is loaded.
/// </summary>
public class PathManagerGetter : Singleton<PathManagerGetter>
{
	private PathManager _pathManager;

	public PathManager pathManager
	{
		get
		{
			if (_pathManager == null)
				_pathManager = FindObjectOfType<PathManager>();
			return _pathManager;
		}
	}
}
