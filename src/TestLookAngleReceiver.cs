/*
 * Logs the angles, then places Aim at this object's position plus the Target offset rotated by
 * Euler(x, y, 0).
 */
using UnityEngine;

public class TestLookAngleReceiver : MonoBehaviour {
	public Transform Target;
	public Transform Aim;

	public void UpdateLookAt(float x, float y)
	{
		Debug.LogFormat ("x : {0}, y : {1}", x, y);
		Vector3 dir = Target.position - this.transform.position;
		Vector3 dest = Quaternion.Euler (new Vector3 (x, y, 0)) * dir;
		Aim.transform.position = this.transform.position + dest;
	}
}
