/*
 * Ends the driver ability by making the owner's main driver crouch. Every run first releases the
 * cancel lock and finds the driver. Manual and auto runs send an empty relay packet, and the
 * crouch happens in RecvPacket. A receiver waits in its ready state, and a test run crouches
 * directly without the network.
 */
using UnityEngine;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;

public class SkillAction_DriverEnd : SkillControllerBase
{
	public Driver driver;	
	
	protected override void _RunManual() 
	{
		_Init();
		_SetPaketData();
		_SetDriver();
		_EndDriver_Net();		
	}
	
	protected override void _RunAuto() 
	{
		_Init();
		_SetPaketData();
		_SetDriver();
		_EndDriver_Net();
	}
	
	protected override void _RunReceiver() 
	{
		_Init();
		_SetPaketData();
		
		_SetDriver();
		
		SelectReadyState();
	}
	
	protected override void _RunTest() 
	{		
		_Init();
		_SetPaketData();
		_SetDriver();
		
		_EndDriver();
	}
	
	/// <summary>
	/// Undoes the cancel lock that the driver start takes.
	/// </summary>
	void _Init()
	{
		if( OwnerBehaviour != null )
		{
			OwnerBehaviour.ReleaseCancle();
		}
	}
	
	void _SetDriver()
	{
		Unit target = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);
		
		// Ending here returns before the target's player is read.
		if( target == null )
		{
			driver = null;
			_OnEndState();
			return;
		}
		
		// The driver is the player's main driver, not the owner unit itself; a non-Driver result
		// counts as missing.
		driver = target.player.GetMainDriver() as Driver;
	
		if( driver == null )
		{
			_OnEndState();
		}
	}	
	
	void _EndDriver_Net()
	{	
		SkillRelayDataInfos sendData = new SkillRelayDataInfos();	
		SendPacket(sendData);		
	}
	
	public override void RecvPacket (SkillRelayDataInfos data)
	{
		_EndDriver();
	}
	
	/// <summary>
	/// Without a driver, the method returns without ending the state.
	/// </summary>
	void _EndDriver()
	{	
		if( driver == null )
		{
			return;
		}
		
		driver.inputController.CrouchPressed();
		
		_OnEndState();
	}
	
	void _OnEndState()
	{
		EndState(null);
	}
}
