/*
 * Passive skill button that rejects cool time and skill count with error logs and accepts only the
 * Activating state, into which both input states are folded; that state disables the button, and
 * any other state only logs an error.
 */
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public class PassiveSkillButton : BaseSkillButton
{
    public override void SetCoolTime(float curCoolTime, float maxCoolTime)
    {
        Debug.LogError("Can't apply cool time to passive skill button");
    }

    public override void SetSkillCount(int count)
    {
        Debug.LogError("Can't apply skill count to passive skill button");
    }

    public override void SetExtenalState(ButtonState type)
    {
        if (type == ButtonState.Input1 || type == ButtonState.Input2)
        {
            type = ButtonState.Activating;
        }

        if (type == ButtonState.Activating)
        {
            skillButton.isEnabled = false;
        }
        else
        {
            Debug.LogError("There is no button state in passive skill button");
        }
    }
}
