/*
 * Sends an event relay packet named after eventType on manual and auto runs, and ends the state
 * when the packet comes back. A receiver only moves to its ready state.
 */
using UnityEngine;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;

public class SkillAction_Event : SkillControllerBase
{
	public MAFIA.EVENT_AI_TYPE eventType;
	
	protected override void _RunManual() 
	{				
		_SendPacket();
	}
	
	protected override void _RunAuto() 
	{
		_SendPacket();
	}
	
	
	protected override void _RunReceiver() 
	{
		SelectReadyState();		
	}
	
	/// <summary>
	/// Nothing is sent when the packet builder returns null, and then RecvPacket never ends the
	/// state.
	/// </summary>
	void _SendPacket()
	{
		// The event sent is the one set in the event type field.
		SkillRelayDataInfos sendData = SkillDataConvertor.CreateEventPacket(eventType.ToString());
		
		if( sendData != null )
		{
			SendPacket(sendData);
		}
	}
	
	public override void RecvPacket (SkillRelayDataInfos data)
	{
		EndState(null);
	}
}
