/*
 * Flies a held object to destination. Throw schedules the detachment after handTime and shows the
 * trail shortly before. Update then integrates velocity under gravity until airTime runs out, and
 * then sends Boom.
 */
using UnityEngine;

public class Throwable : MonoBehaviour {
	public Vector3 velocity;
	public Transform destination;
	public GameObject trail;
	public float gravity = 7.5f;
	public float airTime = 1.5f;
	bool attached = true;
	public float handTime = 0.35f;

	void Start () {
		attached = true;
	}

	void Update () {
		if (attached) return;
		
		airTime -= Time.deltaTime;
		transform.localPosition += velocity * Time.deltaTime;
		velocity.y -= gravity * Time.deltaTime;
		
		if (airTime < 0) {
			SendMessage("Boom", destination);
		}
	}

	void Throw (Transform destination_) {
		attached = true;
		destination = destination_;
		
		Invoke("GrenadeDetachFromHand", handTime);
		Invoke("ShowEffect", Mathf.Min(0.1f, handTime));
	}

	void ShowEffect () {
		if (trail) trail.SetActive(true);
	}

	void GrenadeDetachFromHand () {		
		airTime -= handTime;

		attached = false;
		transform.parent = destination;
				
		// Picks a start velocity aimed at destination's origin over the remaining airTime; with
		// the defaults that is 1.5 - 0.35 = 1.15 s.
		velocity = -transform.localPosition / airTime;
		velocity.y += gravity * airTime * 0.5f;
	}	
}
