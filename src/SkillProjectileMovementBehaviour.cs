/*
 * Creates a helper GameObject attached to a given transform at a local offset, giving a point that
 * moves with that transform. _Arrived destroys it again.
 */
using UnityEngine;

public class SkillProjectileMovementBehaviour {
	public System.Action callBackArrived;
	GameObject targetTransform;
	ToTweenValue targetValue;

	public SkillProjectileMovementBehaviour() {

	}

	public void Follow(Transform transform, Vector3 localPos) {
		_CreateTarget(transform, localPos);
	}

	void _Arrived() {
		_DeleteTarget();
	}

	void _CreateTarget(Transform transform, Vector3 localPos) {
		targetTransform = new GameObject("SkillProjectileHehaviour Target");
		// The offset is applied after parenting, so it is relative to the new parent.
		targetTransform.transform.InitLocalTransform();
		targetTransform.transform.parent = transform;
		targetTransform.transform.localPosition = localPos;
	}

	void _DeleteTarget() {
		if(targetTransform != null)
			GameObject.Destroy(targetTransform);
	}
}
