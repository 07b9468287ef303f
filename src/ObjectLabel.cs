using UnityEngine;

/// <summary>
/// Keeps a screen-space label (GUIText) over a world target: its position is the target's
/// viewport point plus offset.
/// </summary>
public class ObjectLabel : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = Vector3.zero;
	public Camera cam;

	void LateUpdate()
	{
		if (target == null)
			return;

		Camera viewCamera = cam != null ? cam : Camera.main;
		if (viewCamera == null)
			return;

		transform.position = viewCamera.WorldToViewportPoint(target.position) + offset;
	}
}
