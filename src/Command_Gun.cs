/*
 * Adds GunBase extension methods that wrap each gun action in a command object and queue it on the
 * gun's commander CommandManager, and defines several of those command classes. Each extension
 * returns quietly on a null gun. The commands shown are immediate by default, so AddCommand runs
 * them at once. For those that call _Finish in OnEnter, OnLeave, which sends the PlayMakerFSM
 * event, runs inside that same AddCommand call. The wait variant stays in the list and polls every
 * frame until its condition holds, then sends its event on the following update.
 */
using UnityEngine;
using MafiaDebug;

//! 총 명령 재정리(17-05-13)
/*
 1. Smart 명령
 2. 일반 명령
 3. 서버 대기 명령
*/
//!
public static class GunCommandEx
{
	//! 1. Smart 명령.
	public static void cmd_Gun_Idle(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Idle(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Reload_Smart(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		
		// Guns whose reloadType is Add_Bullet get the ReloadBreak command; every other reload type
		// gets the plain Reload command.
		if(_gun.gunStat.stat.reloadType == GunReloadType.Add_Bullet)
			_gun.commander.commandManager.AddCommand(new cmd_Gun_ReloadBreak(_gun, _gun.commander.commandManager, force));
		else
			_gun.commander.commandManager.AddCommand(new cmd_Gun_Reload(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Reload_Smart_Wait_NetFire(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		
		// Uses the same reload-type split as above, but picks the variants that wait on the
		// network fire.
		if(_gun.gunStat.stat.reloadType == GunReloadType.Add_Bullet)
			_gun.commander.commandManager.AddCommand(new cmd_Gun_ReloadBreak_Wait_NetFire(_gun, _gun.commander.commandManager, force));
		else
			_gun.commander.commandManager.AddCommand(new cmd_Gun_Reload_Wait_NetFire(_gun, _gun.commander.commandManager, force));
	}
	
	//! 2. 일반 명령.
	public static void cmd_Gun_ReloadBreak(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_ReloadBreak(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Reload(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Reload(_gun, _gun.commander.commandManager, force));
	}

	public static void cmd_Gun_Unpack(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Unpack(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Pack(this GunBase _gun, uint unPackGunId, bool force = false)
	{ 
		if (_gun == null) return;
		// unPackGunId is passed to the command alongside the gun.
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Pack(_gun, unPackGunId, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Trigger(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Trigger(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Detrigger(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Detrigger(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Zoom_In(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Zoom_In(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Zoom_Out(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Zoom_Out(_gun, _gun.commander.commandManager, force));
	}

	public static void cmd_Gun_Die(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Die(_gun, _gun.commander.commandManager, force));
	}

	public static void cmd_Gun_Cancle_Fire(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Cancle_Fire(_gun, _gun.commander.commandManager, force));
	}

	//! 3. 서버 대기 명령
	public static void cmd_Gun_Cancle_Fire_Wait_NetFire(this GunBase _gun, bool force = false)
	{
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Cancle_Fire_Wait_NetFire(_gun, _gun.commander.commandManager, force));
	}
	
	public static void cmd_Gun_Zoom_Out_Wait_NetFire(this GunBase _gun, bool force = false)
	{ 
		if (_gun == null) return;
		_gun.commander.commandManager.AddCommand(new cmd_Gun_Zoom_Out_Wait_NetFire(_gun, _gun.commander.commandManager, force));
	}
}

//! 2. 일반 명령.
#region Animation Command
public class cmd_Gun_Cancle_Fire : CommandBase
{
	GunBase _myGun;
	bool _canTrigger;
	
	public cmd_Gun_Cancle_Fire(GunBase gun, CommandManager owner, bool force = false, bool immediatly = true)
		: base(owner, force, immediatly)
	{
		_myGun = gun;
	}
	
	public override void OnEnter()
	{
		// Finishing in OnEnter lets the manager call EndProcess and OnLeave in the same pass, so
		// the FSM event goes out without waiting a frame.
		_Finish();
	}
	
	public override void OnLeave()
	{
		_fsm.SendEvent("cmd_Gun_Cancle_Fire");
	}
}

public class cmd_Gun_Detrigger : CommandBase
{
	GunBase _myGun;
	bool _canTrigger;

	public cmd_Gun_Detrigger(GunBase gun, CommandManager owner,  bool force = false, bool immediatly = true)
		: base(owner, force, immediatly)
	{
		_myGun = gun;
	}
	
	private void _CheckDetrigger()
	{
	}
	
	public override void OnEnter()
	{
		_Finish();
	}
	
	public override void OnLeave()
	{
		// A non-forced detrigger and a forced one raise different FSM events, cmd_Gun_Detrigger
		// and cmd_Gun_Detrigger_Force.
		if( !isForceCommand)
			_fsm.SendEvent("cmd_Gun_Detrigger");
		else
			_fsm.SendEvent("cmd_Gun_Detrigger_Force");
	}
}

public class cmd_Gun_Die : CommandBase
{
	GunBase _myGun;
	public cmd_Gun_Die(GunBase gun, CommandManager owner, bool force = false, bool immediatly = true)  
		: base(owner, force, immediatly)
	{  
		_myGun = gun;
	}

	public override void OnEnter()
	{
		_Finish();  
	}

	public override void OnLeave()
	{ 
		// The forced die event is sent whatever the force flag was.
		_fsm.SendEvent("cmd_Gun_Die_Force");
	}
}
#endregion

//! 3. 서버 대기 명령
#region Wait FireNet Command

public class cmd_Gun_Cancle_Fire_Wait_NetFire : CommandBase
{
	BulletGun _myGun;
	bool _canTrigger;
	public cmd_Gun_Cancle_Fire_Wait_NetFire(GunBase gun, CommandManager owner, bool force = false, bool immediatly = true)
		: base(owner, force, immediatly)
	{
		// The as-cast yields null for a gun that is not a BulletGun; OnUpdate then never calls
		// _Finish, so the command stays queued.
		_myGun = gun as BulletGun;
	}
	
	public override void OnUpdate()
	{
		// Finishes only once the gun reports no fire action in progress. The manager then calls
		// OnLeave on its next update, one frame later at the earliest.
		if(_myGun != null && !_myGun.IsDoingFireAction())
		{
			_Finish();
		}
	}
	
	public override void OnLeave()
	{
		// Raises the same FSM event as cmd_Gun_Cancle_Fire, only after the wait.
		_fsm.SendEvent("cmd_Gun_Cancle_Fire");
	}
}
#endregion
