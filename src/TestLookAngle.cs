/*
 * Each frame, computes the rotation from the Target direction to the Aim direction in this
 * transform's local space. It then passes that rotation's Euler x and y to receiver.
 */
using UnityEngine;

public class TestLookAngle : MonoBehaviour {
	public Transform Target;
	public Transform Aim;
	public TestLookAngleReceiver receiver;

	void Update()
	{
		var mytransform = this.transform;
		var from0 = mytransform.InverseTransformPoint (this.Target.position);
		var to0 = mytransform.InverseTransformPoint (this.Aim.position);

		Vector3 look = Quaternion.FromToRotation (from0, to0).eulerAngles;
		float x = look.x;
		float y = look.y;
		receiver.UpdateLookAt(x, y);
	}

}
