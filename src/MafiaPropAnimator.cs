/*
 * Fires the TrigBreak trigger on each Animator in the array in one pass, so all parts of a
 * breakable prop start breaking together.
 */
using UnityEngine;

public class MafiaPropAnimator : MonoBehaviour {

    public Animator[] animator;

    int trigBreak;

    private void Awake()
    {
        trigBreak = Animator.StringToHash("TrigBreak");
    }
    
    public void BreakAnimation()
    {
        for(int i = 0; i < animator.Length; i++)
        {
            animator[i].SetTrigger(trigBreak);
        }
    }

}
