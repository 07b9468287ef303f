/*
 * Ends after waitTime seconds, but only when a success state is set.
 */
using UnityEngine;

public class SkillAction_WaitTime : SkillStateBase
{
    public float waitTime;

    public override void OnStartState()
    {
        Invoke("_End", waitTime);
    }

    private void _End()
    {
        if (nextState_success != null)
        {
            EndState (null);
        }
    }

}
