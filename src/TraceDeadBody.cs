/*
 * Moves along its own forward direction, lifted slightly, while farther than minDistance from
 * target. It also drifts right while closer than minDistance plus 2.
 */
using UnityEngine;

[RequireComponent(typeof(FixedUpdateLookAtTarget))]
public class TraceDeadBody : MonoBehaviour {
	public Transform target;

	public float minDistance = 1f;
	public float moveSpeed = 2f;
	const float ROTATE_DIST = 2f;


	void Update() {
		if (target == null) {
			return;
		}

		float dist = (transform.position - target.position).magnitude;
	
		if (dist > minDistance) {
			Vector3 movementDir = transform.forward + transform.up * 0.2f;
			// For example, with minDistance 1 and dist 3, the rate is (3-2)/2 = 0.5. The rate is
			// floored at 0.1 and capped at 2.
			float distRate = Mathf.Clamp((dist - minDistance * 2) / (minDistance * 2), 0.1f, 2f);
			transform.position += movementDir * Time.deltaTime * distRate * moveSpeed;
		}
		

		if (dist < minDistance + ROTATE_DIST) {
			Vector3 movementDir = transform.right * 0.1f;
			float distRate = Mathf.Min(2f, (ROTATE_DIST - (dist - minDistance)))/2;
			transform.position += movementDir * Time.deltaTime * distRate; 	
		}
	}
}
