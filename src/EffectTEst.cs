/*
 * Lets the Inspector fire a particle effect: setting state to START or STOP makes the next Update
 * walk the whole hierarchy under particle's parent, call Play or Stop on every ParticleSystem it
 * finds, then set state back to NONE so each command runs only once. The particle object only
 * serves to locate that root, and the root's own ParticleSystem, if it has one, is not touched.
 */
using UnityEngine;

public class EffectTEst : MonoBehaviour
{
    public EFFECT_STATE_TEST state = EFFECT_STATE_TEST.NONE;

    public GameObject particle;

	void Start ()
    {
        
    }

    void Update()
    {
        if (this.state == EFFECT_STATE_TEST.START)
        {
            startParticle(particle.transform.parent.transform);
            state = EFFECT_STATE_TEST.NONE;
        }
        else if (this.state == EFFECT_STATE_TEST.STOP)
        {
            stopParticle(particle.transform.parent.transform);
            state = EFFECT_STATE_TEST.NONE;
        }
        else
        {

        }
    }

    private void stopParticle(Transform tRoot)
    {
        for (int j = 0; j < tRoot.childCount; j++)
        {
            Transform t = tRoot.GetChild(j);

            ParticleSystem mParticle = t.gameObject.GetComponent<ParticleSystem>();
            if (mParticle != null)
            {
                mParticle.Stop();
            }
                
            // Recursing after each child reaches systems nested at any depth, visited depth-first.
            stopParticle(t);
        }
    }

    private void startParticle(Transform tRoot)
    {
        for (int j = 0; j < tRoot.childCount; j++)
        {
            Transform t = tRoot.GetChild(j);

            ParticleSystem mParticle = t.gameObject.GetComponent<ParticleSystem>();
            if (mParticle != null)
            {
                mParticle.Play();
            }
                
            startParticle(t);
        }
    }
}
