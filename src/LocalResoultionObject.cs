using UnityEngine;

/// <summary>
/// Button of the resolution picker; resolution is the value saved under "ScreenResolution".
/// </summary>
public class LocalResoultionObject : MonoBehaviour
{
	public int resolution;
}
