/*
 * Gives the car body one bounce when its rigidbody first hits a collider on the Floor layer, then
 * disables itself. It also disables itself after six seconds of enabled updates, so any later
 * floor hit is ignored.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarBodyBounce : MonoBehaviour {

    //Components
    private Rigidbody carRigidbody;

    //Variables
    private float timer;

    void Awake() {
        carRigidbody = GetComponent<Rigidbody>();
    }

    void Update() {
        //CarBody Bouncing
        timer += Time.deltaTime;

        if (timer > 6) {
            enabled = false;
            return;
        }
    }

    void OnCollisionEnter(Collision collision) {
        // Unity still sends collision messages to a disabled component, so this check is what
        // makes disabling stop further bounces.
        if (!enabled) {
            return;
        }
        for (int i = 0; i < collision.contacts.Length; i++) {
            if (collision.contacts[i].otherCollider.gameObject.layer == LayerMask.NameToLayer("Floor")) {
                    if (collision.contacts[i].otherCollider.gameObject.layer != collision.contacts[i].thisCollider.gameObject.layer) {
                        Vector3 preVel = carRigidbody.velocity;
                        carRigidbody.AddForceAtPosition((preVel + Vector3.up) * carRigidbody.mass, collision.contacts[i].point, ForceMode.Impulse);
                        carRigidbody.velocity = preVel * -0.5f;

                        enabled = false;
                        break;
                    }
            }
        }
    }
}
