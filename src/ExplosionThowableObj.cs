/*
 * Moves a thrown object in an arc onto a target that may keep moving, then shows an explosion
 * effect and starts follow-up skill states. SetHand places the object at the hand, and Throw
 * starts a coroutine that flies it for followTime seconds. The flight ends in an explosion on
 * arrival, or earlier when the object touches a collider or trigger on the configured layer. The
 * explosion flag lets only the first of these paths explode per throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosionThowableObj : MonoBehaviour {

	public bool follow;
	public Transform followTarget;
	public bool randomRot= true;
	public float randomRotDamp= 10;
	public float followTime = 1;
	public float followHeight = 2;
	/// <summary>
	/// Elapsed flight time, reset on enable and on each throw. It drives the 0 to 1 ratio along the
	/// arc.
	/// </summary>
	float nowTime;

	public GameObject throwObject;
	public GameObject explosionEffect;
	public GameObject runAfterObject;
	public GameObject[] runAfterObjects;

	public Unit targetUnit;

	Vector3 initPos;
	Quaternion initRot;
	Vector3 initSize;

	/// <summary>
	/// Compared directly with a GameObject's layer index, so it holds a single layer number, not a
	/// bitmask.
	/// </summary>
	public int explosionLayerMaskNum;

	public System.Action explosionCallback;

	bool explosion;

	Vector3 startPos;
	Vector3 targetOldPos;

	Coroutine updateByUsingCoroutine;

	public SkillBehaviourPacketPlayer packetData = new SkillBehaviourPacketPlayer();

	void Start () {
	
	}

	public void SetHand(Transform hand) {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.position = hand.transform.position;
		transform.rotation = hand.transform.rotation;
		// initRot is restored on explosion, so the spun object ends in its hand-held orientation.
		initPos = transform.position;
		initRot = transform.rotation;
		initSize = transform.localScale;
	}

	public void OnEnable() {
		explosion = false;
		if(throwObject != null) {
			throwObject.SetActive(false);
		}
		if(explosionEffect != null) {
			explosionEffect.SetActive(false);
		}
		nowTime = 0;
	}

	public void OnDisable() {
	}

	public void Throw() {
		startPos = transform.position;
		targetOldPos = followTarget.position;
		nowTime = 0;
		explosion = false;
		throwObject.SetActive(true);

		// Stops any flight still running from an earlier throw, so two coroutines never move the
		// object at once.
		if(updateByUsingCoroutine != null) StopCoroutine(updateByUsingCoroutine);
		updateByUsingCoroutine = StartCoroutine(UpdateByUsingCoroutine());
	}

	IEnumerator UpdateByUsingCoroutine() {
		// Random spin on each axis of 1 to 3 times randomRotDamp degrees per second, fixed for the
		// whole flight.
		Vector3 rot = new Vector3(Random.Range(1f,3f)*randomRotDamp,Random.Range(1f,3f)*randomRotDamp,Random.Range(1f,3f)*randomRotDamp);
		yield return null;
		while(nowTime < followTime) {
			nowTime += Time.deltaTime;
			if(nowTime > followTime) {
				nowTime = followTime;
			}
			float ratio = nowTime / followTime;

			// Arc height peaks in the middle. With followHeight 2, a ratio of 0.5 gives sin(pi/2)
			// = 1 and a lift of 2 units, and both ends give 0.
			float addY = followHeight * Mathf.Sin(ratio * Mathf.PI);

			// Shifts the start point by the target's movement since the last frame, so the whole
			// arc travels with the target and still ends on it.
			startPos += followTarget.position - targetOldPos;
			Vector3 pos = startPos * (1.0f - ratio) + followTarget.position * ratio;
			pos.y += addY;
			transform.position = pos;
			targetOldPos = followTarget.position;

			if(randomRot) {
				transform.Rotate(rot * Time.deltaTime);
			}
			yield return null;
		}
		// A collision during flight may already have caused the explosion; the flight loop itself
		// keeps running until followTime.
		if(!explosion) {
			_Explosion(followTarget.position, followTarget);
		}
	}

	public void OnCollisionEnter(Collision collision) {
		if(explosion) {
			return;
		}

		if(collision.collider.gameObject.layer == explosionLayerMaskNum) {
			_Explosion(collision.contacts[0].point, collision.collider.transform);
		}

	}

	void OnTriggerEnter(Collider other) {
		if(explosion) return;
		
		if(other.gameObject.layer == explosionLayerMaskNum) {
			_Explosion(transform.position, null);
		}
	}

	/// <summary>
	/// The flag is set first; the collision, trigger and end-of-flight paths all check it.
	/// </summary>
	void _Explosion(Vector3 point, Transform collisionTransform) {
		transform.rotation = initRot;
		explosion = true;
		if(explosionCallback != null) {
			explosionCallback();
		}

		throwObject.SetActive(false);

		if(explosionEffect != null) {
			if(transform == null) {
				explosionEffect.transform.parent = transform;
			}
			else {
				explosionEffect.transform.parent = collisionTransform;
			}
			explosionEffect.transform.rotation = Quaternion.identity;
			explosionEffect.transform.position = point;

			explosionEffect.SetActive(true);
		}
		
		// Each follow-up skill receives this throw's packetData before OnStartState, so it starts
		// from the same skill packet.
		if(runAfterObject != null) {
			SkillStateBase skill = runAfterObject.GetComponent<SkillStateBase>();

			if(skill != null) {
				skill.packetData = packetData;

				skill.OnStartState();
			}
		}

		if(runAfterObjects != null) {
			for(int i = 0; i < runAfterObjects.Length; i++) {
				SkillStateBase skill = runAfterObjects[i].GetComponent<SkillStateBase>();
				
				if(skill != null) {
					skill.packetData = packetData;
					
					skill.OnStartState();
				}
			}
		}
	}
}
