/*
 * On trigger entry, pushes its own Rigidbody upward; while another collider stays inside, pushes
 * that collider's Rigidbody. Acceleration mode ignores mass.
 */
using UnityEngine;

public class TestTrigger : MonoBehaviour {
	public float hoverForce = 12.0f;
	public void OnTriggerEnter(Collider other)
	{	
		Rigidbody rigidBody = GetComponent<Rigidbody> ();
		if(rigidBody)
		{
			rigidBody.AddForce(Vector3.up * (hoverForce),ForceMode.Acceleration);
		}
	}

	public void OnTriggerStay(Collider other)
	{
		Rigidbody rigidBody = other.GetComponent<Rigidbody> ();
		if(rigidBody)
		{
			rigidBody.AddForce(Vector3.up * (hoverForce),ForceMode.Acceleration);
		}
	}
}
