/*
 * Forwards trigger hits up the parent chain to the root throwable object.
 */
using UnityEngine;

public class ThrowableObject : MonoBehaviour {
	public ThrowableObject parent;

	protected virtual void OnTriggerEnter(Collider other) {
		if(parent != null) {
			parent.OnTriggerEnter(other);
		}
	}
}
