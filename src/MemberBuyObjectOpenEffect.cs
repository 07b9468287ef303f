/*
 * Sets every listed particle renderer's velocityScale to minus scale times scaleRatio. For
 * example, a scale of 2 with a ratio of 0.5 gives -1.
 */
using UnityEngine;

public class MemberBuyObjectOpenEffect : MonoBehaviour {
    public ParticleSystemRenderer[]     rendererParicle;
    public float    scaleRatio;
    private ParticleSystemRenderer[]    particleRenderer;

    public void SetScale(float scale) {
        for (int ii = 0; ii < this.rendererParicle.Length; ++ii) {
            this.rendererParicle[ii].velocityScale  = -scale * this.scaleRatio;
        }
    }
}
