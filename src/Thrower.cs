/*
 * Activates the throwable object, snaps it to the hand and starts its throw. dir is normalized
 * whenever this component is enabled.
 */
using UnityEngine;

public class Thrower : MonoBehaviour {
	public Transform hand;
	public ExplosionThowableObj throwableObj;

	public Vector3 dir;
	public float force;

	public void OnEnable() {
		dir.Normalize();
	}

	public void ThrowRHand() {
		_Throw(dir, force);
	}

	public void Throw() {
		_Throw(dir, force);
	}

	void _Throw(Vector3 dir, float force) {
		throwableObj.gameObject.SetActive(true);
		throwableObj.SetHand(hand);
		throwableObj.Throw();
	}
}
