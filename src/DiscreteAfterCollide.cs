/*
 * On a collision with an object in the Floor layer, switches this Rigidbody to discrete collision
 * detection and sets the component's enabled flag to false.
 */
using UnityEngine;

public class DiscreteAfterCollide : MonoBehaviour
{
	void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Floor"))
		{
			GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
			// after collision is detected, disable self
			enabled = false;
		}
	}
}
