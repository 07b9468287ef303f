using System.Collections;
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
    private ParticleSystem _particleSystem;

    private void Awake() {
        this._particleSystem = (ParticleSystem)this.GetComponent(typeof (ParticleSystem));
    }

    private void OnEnable() {
        float num1 = 0.0f;
        // The results include this object's own system, so at least one lifetime is always read.
        foreach (ParticleSystem particleSystem in this.GetComponentsInChildren<ParticleSystem>()) {
            float num2 = Mathf.Max(particleSystem.startLifetime, num1);
            num1 = num2;
        }
        // Removal waits until the whole system, including emission, is no longer alive.
        this.StartCoroutine("CheckIfAlive");
    }

    private void Die() {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private IEnumerator CheckIfAlive() {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (!this._particleSystem.IsAlive(true)) {
                if (this.OnlyDeactivate)
                    this.gameObject.SetActive(false);
                else
                    UnityEngine.Object.Destroy(this.gameObject);
                break;
            }
        }
    }
}
