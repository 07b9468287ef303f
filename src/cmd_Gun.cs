/*
 * Defines gun and shooter commands for a CommandManager. Each command decides in OnEnter whether
 * it may run, then finishes. In OnLeave it sends its named event to the state machine. A forced
 * command sends the "_Force" event and skips the check; an unforced one sends nothing if the check
 * failed. Some commands also set state-machine values such as CheckSwap, CheckReload, UnpackGunID
 * or toStand. ShooterCommandEx queues shooter commands on the main or the sub command manager.
 */
using UnityEngine;

/// <summary>
///  gun  command(fsm ender).
/// </summary>
public class cmd_Gun_Fire : CommandBase
{
    private GunBase _myGun = null;

    public cmd_Gun_Fire(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
    }

    /// <summary>
    /// fire command  enter state 확인.
    /// </summary>
    private void _CheckDetrigger()
    {
        // Firing is allowed only if the gun's own commander is in the FIRE state when the command
        // enters; OnLeave reads the flag.
        if (_myGun.commander.stateData.state == GUN_STATE_NEW.FIRE)
        {
            _canTrigger = true;
        }
    }

    private bool _canTrigger = false;

    /// <summary>
    /// The check runs before _Finish, so the decision is fixed before OnLeave sends anything.
    /// </summary>
    public override void OnEnter()
    {
        _CheckDetrigger();
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            if (!_canTrigger)
                return;

            _fsm.SendEvent("cmd_Gun_Fire");
        }
        else
        {
            _fsm.SendEvent("cmd_Gun_Fire_Force");
        }
    }
}

/// <summary>
///  gun  command(fsm ender).
/// </summary>
public class cmd_Gun_Idle : CommandBase
{
    private GunBase _myGun = null;

    public cmd_Gun_Idle(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
    }

    public override void OnEnter()
    {
        _Finish();
    }

    /// <summary>
    /// Idle has no precondition, so one of its two events is always sent.
    /// </summary>
    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Gun_Idle");
        }
        else
        {
            _fsm.SendEvent("cmd_Gun_Idle_Force");
        }
    }
}

/// <summary>
///  gun  command(fsm ender).
/// </summary>
public class cmd_Gun_Pack : CommandBase
{
    private GunBase _myGun = null;
	private uint _unpackGunId;

    public cmd_Gun_Pack(GunBase gun, uint unPackGunId, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
		_unpackGunId = unPackGunId;
    }

    public override void OnEnter()
    {
        _Finish();
    }
	
	
    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            _fsm.SendEvent("cmd_Gun_Pack");
		}
        else
        {
			
			_fsm.SendEvent("cmd_Gun_Pack_Force");
		}

        // Both values are set after the event in either branch, so a forced pack still writes the
        // swap flag and the target gun ID.
        _fsm.SetBoolValue("CheckSwap", true);
		// In the default unchecked context, a gun ID above int.MaxValue wraps to a negative number
		// when stored.
		_fsm.SetIntValue ("UnpackGunID", (int)_unpackGunId);
    }

}

/// <summary>
///  gun  reload command(fsm ender).
/// </summary>
public class cmd_Gun_Reload : CommandBase
{
    /// <summary>
    /// reload command  enter state 확인.
    /// </summary>
    protected bool _CanReload = false;

    protected BulletGun _myGun = null;

    public cmd_Gun_Reload(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        // A gun that is not a BulletGun leaves _myGun null, so _CanReload stays false and only a
        // forced reload sends an event.
        _myGun = gun as BulletGun;
    }
    protected void _CheckReload()
    {
        // A reload is allowed only when the magazine is not full.
        if (_myGun != null && !_myGun.magazine.IsFull())
        {
            _CanReload = true;
        }
    }

    public override void OnEnter()
    {
        _CheckReload();
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            if (!_CanReload)
                return;

            _fsm.SendEvent("cmd_Gun_Reload");
        }
		else
        {
            _fsm.SendEvent("cmd_Gun_Reload_Force");
		}

        // Reached only when an event was sent; the unforced early return above skips setting
        // CheckReload.
        _fsm.SetBoolValue("CheckReload", true);
    }

}

/// <summary>
///  gun  reload command(fsm ender).
/// </summary>
public class cmd_Gun_ReloadBreak : CommandBase
{
    /// <summary>
    /// reload command  enter state 확인.
    /// </summary>
    protected bool _CanReload = false;

    protected BulletGun _myGun = null;

    public cmd_Gun_ReloadBreak(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun as BulletGun;
    }
    protected void _CheckReload()
    {
        if (_myGun != null && !_myGun.magazine.IsFull())
        {
            _CanReload = true;
        }
    }

    public override void OnEnter()
    {
        _CheckReload();
        _Finish();
    }

    public override void OnLeave()
    {
        // Unlike cmd_Gun_Reload, CheckReload is set before the check, so it is true even when no
        // event is sent.
        _fsm.SetBoolValue("CheckReload", true);

        if (!isForceCommand)
		{
            if (!_CanReload)
                return;

            _fsm.SendEvent("cmd_Gun_ReloadBreak");
        }
		else
		{
            _fsm.SendEvent("cmd_Gun_ReloadBreak_Force");
		}
    }

}

/// <summary>
/// Uses the same check and events as cmd_Gun_ReloadBreak, but _Finish is called from OnUpdate
/// instead of OnEnter.
/// </summary>
public class cmd_Gun_ReloadBreak_Wait_NetFire : cmd_Gun_ReloadBreak
{
    public cmd_Gun_ReloadBreak_Wait_NetFire(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(gun, owner,force,immediatly)
    {
    }

    public override void OnEnter()
    {
        // base.OnEnter is not called, because it would finish at once.
        _CheckReload();
    }

    public override void OnUpdate()
    {
        _Finish();
    }
}

/// <summary>
/// Reload counterpart of the class above: the magazine check runs on enter and _Finish waits for
/// OnUpdate.
/// </summary>
public class cmd_Gun_Reload_Wait_NetFire : cmd_Gun_Reload
{
	public cmd_Gun_Reload_Wait_NetFire(GunBase gun, CommandManager owner,
		bool force = false, bool immediatly = true)
		: base(gun, owner,force,immediatly)
	{
	}

    public override void OnEnter()
    {
        _CheckReload();
    }

	public override void OnUpdate ()
	{
        _Finish();
	}

}

public class cmd_Gun_Trigger : CommandBase
{
    /// <summary>
    /// trigger command  enter state 확인.
    /// </summary>

    private bool _canTrigger = false;

    private GunBase _myGun = null;

    public cmd_Gun_Trigger(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
    }
    private void _CheckTrigger()
    {
        // An unforced trigger needs the owning shooter in the STAND state and GetCurMagazineSize
        // above 0; a crouching shooter or an empty magazine blocks it.
        if(_myGun.Owner.commander.stateData.state == SHOOTER_STATE.STAND && _myGun.magazine.GetCurMagazineSize() > 0)
		{
            _canTrigger = true;
		}
    }

    /// <summary>
    /// This check reads the owner's commander state, not the gun's own state as cmd_Gun_Fire does.
    /// </summary>
    public override void OnEnter()
    {
        _CheckTrigger();
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            if (!_canTrigger)
                return;

            _fsm.SendEvent("cmd_Gun_Trigger");
        }
		else
		{
            _fsm.SendEvent("cmd_Gun_Trigger_Force");
		}
    }
}

/// <summary>
///  gun  command(fsm ender).
/// </summary>
public class cmd_Gun_Unpack : CommandBase
{
    private GunBase _myGun = null;

    public cmd_Gun_Unpack(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
    }

    private bool _canUnpack = false;

    /// <summary>
    ///  gun 넣을수 있는지 체크 
    /// </summary>
    private void _CheckUnpack()
    {
        // A gun can be put away only when its owner holds more than one, e.g. GunCount 1 gives
        // false and 2 gives true.
        if (_myGun.OwnerManager.GunCount <= 1)
        {
            _canUnpack = false;
        }
        else
	        _canUnpack = true;
    }

    public override void OnEnter()
    {
        _CheckUnpack();
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            if (!_canUnpack)
                return;

            _fsm.SendEvent("cmd_Gun_Unpack");
        }
		else
		{
            _fsm.SendEvent("cmd_Gun_Unpack_Force");
		}
    }
}

/// <summary>
/// 확대 command.
/// </summary>
public class cmd_Gun_Zoom_In : CommandBase
{
    private GunBase _myGun = null;


    public cmd_Gun_Zoom_In(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun;
    }

    public override void OnEnter()
    {
        _Finish();
    }

    /// <summary>
    /// Zoom in and zoom out always send an event; force only changes the event name.
    /// </summary>
    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            _fsm.SendEvent("cmd_Gun_Zoom_In");
        }
		else
		{
            _fsm.SendEvent("cmd_Gun_Zoom_In_Force");
        }
    }
}

/// <summary>
/// 축소 command.
/// </summary>
public class cmd_Gun_Zoom_Out : CommandBase
{
    private GunBase _myGun = null;


    public cmd_Gun_Zoom_Out(GunBase gun, CommandManager owner,
    bool force = false, bool immediatly = true)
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
        if (!isForceCommand)
		{
            _fsm.SendEvent("cmd_Gun_Zoom_Out");
		}
		else
		{
		    _fsm.SendEvent("cmd_Gun_Zoom_Out_Force");
		}
    }
}

/// <summary>
/// Waits for one update, then sends the forced zoom-out event whatever isForceCommand is.
/// </summary>
public class cmd_Gun_Zoom_Out_Wait_NetFire : CommandBase
{
    private bool _canTrigger = false;

    private BulletGun _myGun = null;

    public cmd_Gun_Zoom_Out_Wait_NetFire(GunBase gun, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _myGun = gun as BulletGun;
    }

    private enum Step
    {
        Start,
        Wait_FireNetData,
        Wait_Fire,
        Call_Event,
    }

    private Step step;

    public override void OnEnter()
    {
        step = Step.Start;
    }

    public override void OnUpdate()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        _fsm.SendEvent("cmd_Gun_Zoom_Out_Force");
    }

}
/// <summary>
/// Queues shooter commands: crouch, die and stand go to the main command manager, idle and skill to
/// the sub one. A null shooter is ignored, each command is created with immediatly true, and Die is
/// never forced.
/// </summary>
public static class ShooterCommandEx
{
    public static void cmd_Shooter_Crouch(this ShooterBase _shooter, bool force = false)
    {
        if (_shooter == null)
            return;
        _shooter.commander.main.commandManager.AddCommand(
            new cmd_Shooter_Crouch(_shooter.commander.main.commandManager, force, true));
    }

    public static void cmd_Shooter_Die(this ShooterBase _shooter)
    {
        if (_shooter == null)
            return;
        _shooter.commander.main.commandManager.AddCommand(
            new cmd_Shooter_Die(_shooter.commander.main.commandManager, false, true));
    }

    public static void cmd_Shooter_Stand(this ShooterBase _shooter, bool force = false)
    {
        if (_shooter == null)
            return;
        _shooter.commander.main.commandManager.AddCommand(
            new cmd_Shooter_Stand(_shooter.commander.main.commandManager, force, true));
    }

    public static void cmd_Shooter_Idle(this ShooterBase _shooter, bool force = false)
    {
        if (_shooter == null)
            return;
        _shooter.commander.sub.commandManager.AddCommand(
            new cmd_Shooter_Idle(_shooter.commander.sub.commandManager, force, true));
    }

    public static void cmd_Shooter_Skill(this ShooterBase _shooter, bool force = false)
    {
        if (_shooter == null)
            return;
        _shooter.commander.sub.commandManager.AddCommand(
            new cmd_Shooter_Skill(_shooter.commander.sub.commandManager, force, true));
    }
}

/// <summary>
/// shooter   command(fsm ender).
/// </summary>
public class cmd_Shooter_Crouch : CommandBase
{
    public cmd_Shooter_Crouch(CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        // Both branches pass the same toStand value; only the event name differs.
        if (!isForceCommand)
		{
			_fsm.SetBoolValue("toStand", false);
            _fsm.SendEvent("cmd_Shooter_Crouch");
        }
		else
		{
            _fsm.SetBoolValue("toStand", false);
            _fsm.SendEvent("cmd_Shooter_ForceCrouch");
		}
    }
}

/// <summary>
/// shooter   command(fsm ender).
/// </summary>
public class cmd_Shooter_Die : CommandBase
{
    public cmd_Shooter_Die(CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        // Die has no forced variant; this one event is sent whatever isForceCommand is.
        _fsm.SendEvent("cmd_Shooter_Die");
    }
}

/// <summary>
/// shooter  command(fsm ender).
/// </summary>
public class cmd_Shooter_Idle : CommandBase
{
    public cmd_Shooter_Idle(CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
			_fsm.SendEvent("cmd_Shooter_Idle");
		}
		else
		{
			_fsm.SendEvent("cmd_Shooter_Idle_Force");
		}
    }
}


/// <summary>
/// shooter skill  command(fsm ender).
/// </summary>
public class cmd_Shooter_Skill : CommandBase
{
    public cmd_Shooter_Skill(CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
			_fsm.SendEvent("cmd_Shooter_Skill");
		}
		else
		{
			_fsm.SendEvent("cmd_Shooter_Skill_Force");
		}
    }
}

/// <summary>
/// shooter  command(fsm ender).
/// </summary>
public class cmd_Shooter_Stand : CommandBase
{
    public cmd_Shooter_Stand(CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
		{
            // Mirrors cmd_Shooter_Crouch: toStand is true in both branches, sent with either the
            // stand or the force-stand event.
            _fsm.SetBoolValue("toStand", true);
            _fsm.SendEvent("cmd_Shooter_Stand");
        }
		else
		{
            _fsm.SetBoolValue("toStand", true);
            _fsm.SendEvent("cmd_Shooter_ForceStand");
		}
    }
}
