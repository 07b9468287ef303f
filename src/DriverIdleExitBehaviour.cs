/*
 * While the animator stays in this state, IsStand is cleared every update.
 */
using UnityEngine;

public class DriverIdleExitBehaviour : StateMachineBehaviour {
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("IsStand", false);
    }
}
