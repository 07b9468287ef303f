/*
 * Drives the animator float "HideToIdleTransition" upward from 0 over time once hideStart is set,
 * then clears hideStart itself.
 */
using UnityEngine;


public class TempAnimator : MonoBehaviour
{
    Animator anim;
    public bool hideStart = false;
    bool lastHide;
    public float delayTime = 1.0f;
    public float transitionScale = 1.0f;

    float hideStartTime = -1.0f;

    void Start()
    {
        anim = GetComponent<Animator>();
    }


    void Update()
    {
        AnimatorStateInfo baseState = anim.GetCurrentAnimatorStateInfo(0);
        AnimatorTransitionInfo transInfo = anim.GetAnimatorTransitionInfo(0);

        // Any flip of hideStart restarts the timer, including the automatic clear below.
        if (lastHide != hideStart)
        {
            hideStartTime = Time.time;
            lastHide = hideStart;
        }

        if (hideStart)
        {
            // With transitionScale 2, normTime reaches 1 after 0.5 seconds; the last value written
            // may exceed 1.
            float normTime = (Time.time - hideStartTime) * transitionScale;
            if (normTime >= 1)
                hideStart = false;
            anim.SetFloat("HideToIdleTransition", normTime);
        }
    }
}
