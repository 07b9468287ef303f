/*
 * Each frame moves this object to the target's screen position, using the main camera when cam is
 * unset.
 */
using UnityEngine;

public class GameObjectAttached:MonoBehaviour {
	public Transform target; 
	public Camera cam;

	void Start () {
		if (cam == null) {
			cam = Camera.main;
		}
	}

	void Update () {
		if (target) {
			transform.localPosition = cam.WorldToScreenPoint(target.position);
		}
	}
}
