/*
 * Targets every unit on either the owner's team or the opposing team. Manual and auto modes take
 * the owner's player from the owning unit and pick a team from the team field. They then collect
 * matching units with the team overload of _GetTarget and send their unit IDs. Receivers wait in
 * the ready state, and any received packet ends the state.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

/// <summary>
/// 클라이언트에서 수신자라면 그냥 통과 한다.
/// 보내는사람은 Input값을 받아 온다.
/// </summary>
public class SkillController_TeamTarget : SkillControllerBase 
{
    Player OwnerPlayer = null;
    /// <summary>
    /// Never assigned in the code shown; test mode falls back to the owner's player when it is null.
    /// </summary>
    Player testTarget = null;

    public BATTLE_TEAM team = BATTLE_TEAM.FRIENDLY;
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
        OwnerPlayer = testTarget;
        if (OwnerPlayer == null)
        {
            _SetTarget();
        }
        // FRIENDLY keeps the owner's team; any other team value asks the player manager for the
        // opposite team.
        BATTLE_TEAM sendTeam = (team == BATTLE_TEAM.FRIENDLY) ? OwnerPlayer.playerInfo.playerData.team : Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeam(OwnerPlayer.playerInfo.playerData.team);
        Unit[] target = _GetTarget(sendTeam, targetType);
        var packet = SkillDataConvertor.CreateTargetPacket(target);
        if (packet != null)
        {
            OwnerBehaviour.TestSendPacket(this, packet);
        }
    }


    void _SetTarget()
    {
        OwnerPlayer = BattleObject.GetUnit(OwnerBehaviour.OwnerObj).player;
    }

    public void _SendPacket()
    {
        BATTLE_TEAM sendTeam = (team == BATTLE_TEAM.FRIENDLY) ? OwnerPlayer.playerInfo.playerData.team : Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeam(OwnerPlayer.playerInfo.playerData.team);
        // With the default SELECTED_TARGET the team overload adds no units, so the packet goes out
        // with count 0 and an empty list.
        Unit[] target = _GetTarget(sendTeam, targetType);
        var packet = SkillDataConvertor.CreateTargetPacket(target);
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
