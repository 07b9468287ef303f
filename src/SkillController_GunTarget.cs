/*
 * Targets the owner's current gun aim target and relays it as a target packet. Manual and auto
 * modes both read the target from the owner's shooter and send it, while test mode uses testTarget
 * and a test send. Receivers wait in the ready state, and any received packet ends the state.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

/// <summary>
/// 클라이언트에서 수신자라면 그냥 통과 한다.
/// 보내는사람은 Input값을 받아 온다.
/// </summary>
public class SkillController_GunTarget : SkillControllerBase
{
    public BattleObject testTarget = null;
    /// <summary>
    /// Keeps its previous value when the owner is not a shooter, because _SetTarget only writes it
    /// for a shooter.
    /// </summary>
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
        ShooterBase owner = BattleObject.GetShooterBase(OwnerBehaviour.OwnerObj);
        //AutoTarget
        if (owner != null)
        {
            var enemy = owner.gunManager.aimTarget;
            target = enemy;
        }
    }

    public void _SendPacket()
    {
        // With no aim target the skill is cancelled instead of sending an empty packet.
        if (target == null)
        {
            CancleSkill();
        }
        else
        {
            SkillTarget[] result = _GetTarget(target, targetType);
            var packet = SkillDataConvertor.CreateTargetPacket(result);
            if (packet != null)
            {
                SendPacket(packet);
            }
        }
    }

    public override void RecvPacket(SkillRelayDataInfos data)
    {
        EndState();
    }

}
