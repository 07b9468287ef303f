/*
 * Removes a particle effect's object once it has finished. On each enable a coroutine polls the
 * system every half second, and when neither it nor its children are alive it deactivates or
 * destroys the object and stops polling.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    /// <summary>
    /// When true the object is only deactivated, so a later enable starts the polling coroutine
    /// again and the effect can be reused.
    /// </summary>
    public bool OnlyDeactivate;
    private ParticleSystem _particleSystem;

    private void Awake() {
        this._particleSystem = (ParticleSystem)this.GetComponent(typeof (ParticleSystem));
    }

    private void OnEnable() {
        // Removal waits until the whole system, including emission, is no longer alive.
        this.StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive() {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (!this._particleSystem.IsAlive(true)) {
                if (this.OnlyDeactivate)
                    this.gameObject.SetActive(false);
                else
                    UnityEngine.Object.Destroy(this.gameObject);
                // Ends the loop so the coroutine stops polling once the object has been
                // deactivated or destroyed.
                break;
            }
        }
    }
}
