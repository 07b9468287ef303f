/*
 * Starts the state by running one of four overridable hooks, chosen by the owning behaviour's
 * controller type: manual, auto, receiver or test. Subclasses supply the hooks, and packet sending
 * and receiving fall through to the base state unchanged.
 */
using UnityEngine;

public class SkillControllerBase : SkillStateBase
{
	
	public override void OnStartState()
	{
        runController();
	}

    public void runController()
    {
        // A controller type outside these four cases runs no hook at all.
        switch (OwnerBehaviour.controllerType)
        {
            case MAFIA.SKILL_CONTROLLER_TYPE.MANUAL:
                _RunManual();
                break;
            case MAFIA.SKILL_CONTROLLER_TYPE.AUTO:
                _RunAuto();
                break;
            case MAFIA.SKILL_CONTROLLER_TYPE.RECEIVER:
                _RunReceiver();
                break;
            case MAFIA.SKILL_CONTROLLER_TYPE.TEST:
                _RunTest();
                break;

        }
    }

    protected virtual void _RunManual()
	{
	}

	protected virtual void _RunAuto()
	{
	}
	

	protected virtual void _RunReceiver()
	{
	}

    protected virtual void _RunTest()
    {
    }

    public override void SendPacket(MafiaPacket.SkillRelayDataInfos data)
    {
        base.SendPacket(data);
    }

    public override void RecvPacket(MafiaPacket.SkillRelayDataInfos data)
    {
        base.RecvPacket(data);
    }

}
