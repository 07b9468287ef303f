/*
 * When the animator leaves this state, IsStand is set to true.
 */
using UnityEngine;

public class DriverIdleStartBehaviour : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("IsStand", true);
    }
}
