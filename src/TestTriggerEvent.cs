/*
 * Any trigger entry sleeps testTarget, enables its gravity, kicks it along this transform's up
 * axis and puts it on the Trigger layer.
 */
using UnityEngine;

public class TestTriggerEvent : MonoBehaviour {
	public Rigidbody testTarget;
	public float hoverForce = 12.0f;
	public void OnTriggerEnter(Collider other)
	{	
		testTarget.Sleep ();
		testTarget.useGravity = true;
		testTarget.AddForce(transform.up * (hoverForce),ForceMode.Impulse);
		testTarget.gameObject.layer = LayerMask.NameToLayer ("Trigger");

	}
}
