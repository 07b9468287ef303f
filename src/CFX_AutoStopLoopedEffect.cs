/*
 * Stops a looping particle effect a set time after each enable. A countdown is reset on enable and
 * reduced by frame time in Update. When it reaches zero, the system and its children stop, and any
 * CFX_Demo_Translate on the object is disabled.
 */
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    private float d;
    public float effectDuration;
    private ParticleSystem _particleSystem;

    public CFX_AutoStopLoopedEffect() {
        this.effectDuration = 2.5f;
    }

    private void Awake() {
        this._particleSystem = this.GetComponent<ParticleSystem>();
    }

    private void OnEnable() {
        this.d = this.effectDuration;
    }

    private void Update() {
        // The countdown only acts once per enable, because after it drops to zero or below it
        // stays there until OnEnable resets it.
        if (this.d > 0f) {
            this.d -= Time.deltaTime;
            if (this.d <= 0f) {
                this._particleSystem.Stop(true);
                CFX_Demo_Translate CFX_Demo_Translate = this.gameObject.GetComponent<CFX_Demo_Translate>();
                if (CFX_Demo_Translate != null)
                    CFX_Demo_Translate.enabled = false;
            }
        }
    }
}
