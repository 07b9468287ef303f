/*
 * Aims at the skill owner's own object. Manual and auto modes set the target to the owner object,
 * expand it by targetType and send the result. Test mode substitutes testTarget, receivers wait
 * ready, and any received packet ends the state.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

/// <summary>
/// 클라이언트에서 수신자라면 그냥 통과 한다.
/// 보내는사람은 Input값을 받아 온다.
/// </summary>
public class SkillController_myUnit : SkillControllerBase 
{
    public BattleObject testTarget = null;
    private BattleObject target = null;
    public SKILL_TARGET_TYPE targetType = SKILL_TARGET_TYPE.SELECTED_TARGET;

    protected override void _RunManual()
    {
        _SetTarget();

        _SendPacket();
    }

	protected override void _RunAuto()
	{
        _SetTarget();

        _SendPacket();
	}
	
	protected override void _RunReceiver()
	{
        SelectReadyState();
	}

    protected override void _RunTest()
    {
        target = testTarget;
        SkillTarget[] result = _GetTarget(target, targetType);
        var packet = SkillDataConvertor.CreateTargetPacket(result);
        if (packet != null)
        {
            OwnerBehaviour.TestSendPacket(this, packet);
        }
    }


    void _SetTarget()
    {
        target = OwnerBehaviour.OwnerObj;
    }

    public void _SendPacket()
    {
        // SELECTED_TARGET yields a single entry for the owner object itself; PLAYER yields one for
        // each unit of its player.
        SkillTarget[] result = _GetTarget(target, targetType);
        var packet = SkillDataConvertor.CreateTargetPacket(result);
        if (packet != null)
        {
            SendPacket(packet);
        }
    }

    public override void RecvPacket(SkillRelayDataInfos data)
    {
        EndState();
    }
}
