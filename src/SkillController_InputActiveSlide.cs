/*
 * Collects a slide value and turns it into the skill's fire damage ratio and next state. Manual
 * mode hands OnInput to the skill's commander and requests the slide button, while auto and test
 * modes draw a random value in [RangeMin, RangeMax] after two seconds. The value is relayed as an
 * invariant-culture string under one key. On receipt it is read back from the packet player's
 * variables: zero leads to nextState_fail, and anything else ends normally.
 */
using MafiaPacket;
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 클라이언트에서 수신자라면 그냥 통과 한다.
/// 보내는사람은 Input값을 받아 온다.
/// </summary>
public class SkillController_InputActiveSlide : SkillControllerBase
{
    public SkillStateBase nextState_fail = null;

    [Range(0f, 1f)]
    public float RangeMin = 0;
    [Range(0f, 1f)]
    public float RangeMax = 1;

    public GameObject activeSlide = null;
    public MafiaAnimationType castAnimationType = MafiaAnimationType.NONE;

    private ShooterBase myShooter = null;

    /// <summary>
    /// Stays at -1 until the auto path draws a value; manual input goes to the owner's endValue
    /// instead.
    /// </summary>
    [HideInInspector]
    public float inputFloat = -1;

    protected override void _RunManual()
    {
        _StartAnimation();

        SkillStateCommander commander = OwnerBehaviour.OwnerSkill.commander;
        commander.InputSlideBtnCallBack = OnInput;
        commander.ReqSlideBtn();
    }

    protected override void _RunAuto()
    {
        _StartAnimation();

        StartInputAuto();
    }

    protected override void _RunReceiver()
    {
        _StartAnimation();

        SelectReadyState();
    }

    protected override void _RunTest()
    {
        _StartAnimation();

        StartInputAuto();
    }

    private void _StartAnimation()
    {
        if (OwnerBehaviour.mafiaAnimator != null && castAnimationType != MafiaAnimationType.NONE)
        {
            OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castAnimationType);
        }
    }

    private void StartInputAuto()
    {
        // Invoke finds the method by name, so renaming OnInputAuto silently stops the auto input.
        Invoke("OnInputAuto", 2f);
    }

    void OnInputAuto()
    {
        // Both limits are inclusive for a float range, so with the defaults 0 and 1 a roll of
        // exactly 0 takes the fail branch.
        inputFloat = UnityEngine.Random.RandomRange(RangeMin, RangeMax);
        _SendPacket(inputFloat);
    }

    void OnInput(float value)
    {
        _SendPacket(value);
        OwnerBehaviour.endValue = value;
    }

    void _ExitProcess(float value)
    {
        // Stored in the current culture's number format, unlike the invariant format used for the
        // relayed value.
        OwnerBehaviour.packetPlayer.AddVariable(SkillBehaviourPacketPlayer.skillFireDamageRatio, value.ToString());
        // Exact comparison: only 0 fails, and 0.001 ends normally.
        if (value == 0)
        {
            _Fail();
        }
        else
        {
            _End();
        }
    }

    void _End()
    {
        EndState();
    }

    void _Fail()
    {
        EndState(nextState_fail);
    }


    const string CURSOR_INPUT = "cursorInput";
    public void _SendPacket(float value)
    {
        // The value is sent as text and parsed back in RecvPacket, so both sides use the
        // invariant culture's number format.
        var packet = SkillDataConvertor.CreateStringPacket(CURSOR_INPUT, value.ToString(CultureInfo.InvariantCulture));
        if (packet != null)
        {
            SendPacket(packet);
        }
    }

    public override void RecvPacket(SkillRelayDataInfos data)
    {
        float value = Convert.ToSingle((string)OwnerBehaviour.packetPlayer.variables[CURSOR_INPUT], CultureInfo.InvariantCulture);
        _ExitProcess(value);
    }

}
