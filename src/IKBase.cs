/*
 * Base component that forwards each OnAnimatorIK callback to an overridable UpdateIK and keeps a 0
 * to 1 blend weight for subclasses. Attach and Detach start a coroutine that ramps the weight up
 * or down over the given seconds, and SetEnable jumps straight to full or zero.
 */
using UnityEngine;
using System.Collections;

public class IKBase : MonoBehaviour 
{
    public Transform target;
    public Animator animator;

    float weightStartTimer = 0;
    float weightNowTimer = 0;
    protected float weight = 1.0f;
    bool bWeightAttach = true;

    public void SetEnable(bool bEnable)
    {
        if(bEnable == true)
        {
            Attach(0.0f);
            // A zero time skips the coroutine loop entirely, so the weight must be set here.
            weight = 1.0f;
        }
        else
        {
            Detach(0.0f);
            weight = 0.0f;
        }
    }
    
	void OnAnimatorIK(int layerIndex)
	{
        UpdateIK(layerIndex);
	}

    public void Detach(float time)
    {
        bWeightAttach = false;
        weightStartTimer = time;
        weightNowTimer = time ;

        StartCoroutine("Weight");
    }
    public void Attach(float time)
    {
        bWeightAttach = true;
        weightStartTimer = time;
        weightNowTimer = time;

        StartCoroutine("Weight");
    }
    IEnumerator Weight()
    {
        while(weightNowTimer > 0)
        {
            weightNowTimer -= Time.deltaTime;
            if(weightNowTimer <= 0)
            {
                weightNowTimer = 0f;
            }
            // Example: Detach(0.5) after 0.25 s gives 0.25 / 0.5 = 0.5; Attach inverts this so the
            // weight climbs toward 1.
            weight = weightNowTimer / weightStartTimer;
            if (bWeightAttach)
            {
                weight = (1.0f - weight);
            }
            yield return null;
        }
    }
    protected virtual void UpdateIK(int layerIndex)
    {
    }
}
