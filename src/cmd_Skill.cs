/*
 * Defines skill state-machine commands and extension methods that queue them on the skill
 * commander's command manager. Each command finishes as soon as it enters. On leaving it sends the
 * event named after its class, with a "_Force" suffix when forced. None of these commands checks a
 * precondition. The extension methods ignore a null skill and create each command with immediatly
 * true.
 */
using UnityEngine;

public static class SkillCommandEx
{
    /// <summary>
    /// 스킬 충전중!! 커맨드 
    /// </summary>
    public static void cmd_Skill_Cool(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;
        _skill.commander.commandManager.AddCommand(
            new cmd_Skill_Cool(_skill, _skill.commander.commandManager, force, true));
    }

    /// <summary>
    /// 스킬 충전 대기!! 커맨드 
    /// </summary>
    public static void cmd_Skill_CoolReady(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;
        _skill.commander.commandManager.AddCommand(
            new cmd_Skill_CoolReady(_skill, _skill.commander.commandManager, force, true));
    }

    /// <summary>
    /// 스킬 사용!! 커맨드 
    /// </summary>
    public static void cmd_Skill_DoSkill(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;
        _skill.commander.commandManager.AddCommand(
            new cmd_Skill_DoSkill(_skill, _skill.commander.commandManager, force, true));
    }

    /// <summary>
    /// 스킬 준비!! 커맨드 
    /// </summary>
    public static void cmd_Skill_Ready(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;
        _skill.commander.commandManager.AddCommand(
            new cmd_Skill_Ready(_skill, _skill.commander.commandManager, force, true));
    }

    /// <summary>
    /// 자동으로 캔슬!
    /// </summary>
    public static void cmd_Skill_Cancle_Auto(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;

        // A skill with more than one charge goes back to CoolReady, otherwise to Ready:
        // maxChargeCount 2 queues cmd_Skill_CoolReady, while 1 or 0 queues cmd_Skill_Ready.
        if (_skill.skillData.maxChargeCount > 1)
            _skill.commander.commandManager.AddCommand(
                new cmd_Skill_CoolReady(_skill, _skill.commander.commandManager, force, true));
        else
            _skill.commander.commandManager.AddCommand(
                new cmd_Skill_Ready(_skill, _skill.commander.commandManager, force, true));

    }

    /// <summary>
    /// 스킬은 끝내는 커맨드 
    /// </summary>
    public static void cmd_Skill_End(this mfSkillBase _skill, bool force = false)
    {
        if (_skill == null)
            return;
        _skill.commander.commandManager.AddCommand(
            new cmd_Skill_End(_skill, _skill.commander.commandManager, force, true));
    }
}

/// <summary>
/// 스킬 준비 캔슬 command.
/// </summary>
public class cmd_Skill_Cancle_CoolReady : CommandBase
{
    private mfSkillBase _mySkill = null;

    public cmd_Skill_Cancle_CoolReady(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    /// <summary>
    /// Nothing is checked before finishing, so the cancel event is sent on every leave.
    /// </summary>
    public override void OnEnter()
    {
        _Finish();
    }
    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_Cancle_CoolReady");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_Cancle_CoolReady_Force");
        }
    }
}

/// <summary>
/// 스킬 캔슬 command.
/// </summary>
public class cmd_Skill_Cancle_Ready : CommandBase
{
    private mfSkillBase _mySkill = null;

    public cmd_Skill_Cancle_Ready(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    /// <summary>
    /// Like the CoolReady cancel, this cancel has no precondition; force only switches to the
    /// _Force event name.
    /// </summary>
    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_Cancle_Ready");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_Cancle_Ready_Force");
        }
    }
}

/// <summary>
/// 스킬 충전중 command.
/// </summary>
public class cmd_Skill_Cool : CommandBase
{
    private mfSkillBase _mySkill = null;

    public cmd_Skill_Cool(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    /// <summary>
    /// Queued by cmd_Skill_Cool; sends cmd_Skill_Cool or its forced form without any check.
    /// </summary>
    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_Cool");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_Cool_Force");
        }
    }
}

/// <summary>
/// 스킬 충전 모드 command.
/// </summary>
public class cmd_Skill_CoolReady : CommandBase
{
    private mfSkillBase _mySkill = null;

    /// <summary>
    /// Queued directly, or by cmd_Skill_Cancle_Auto when the skill has more than one charge.
    /// </summary>
    public cmd_Skill_CoolReady(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    public override void OnEnter()
    {

        _Finish();
    }
    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_CoolReady");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_CoolReady_Force");
        }
    }
}

/// <summary>
/// 스킬 사용 command.
/// </summary>
public class cmd_Skill_DoSkill : CommandBase
{
    private mfSkillBase _mySkill = null;

    /// <summary>
    /// Unlike the gun fire and trigger commands, no state or ammo check comes before the skill
    /// event.
    /// </summary>
    public cmd_Skill_DoSkill(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_DoSkill");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_DoSkill_Force");
        }
    }
}

/// <summary>
/// 스킬 끝내는 command.
/// </summary>
public class cmd_Skill_End : CommandBase
{
    private mfSkillBase _mySkill = null;

    /// <summary>
    /// Queued by cmd_Skill_End, with the same finish-on-enter, send-on-leave pattern.
    /// </summary>
    public cmd_Skill_End(mfSkillBase skill, CommandManager owner,
    bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_End");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_End_Force");
        }
    }
}

/// <summary>
/// 스킬 준비 command.
/// </summary>
public class cmd_Skill_Ready : CommandBase
{
    private mfSkillBase _mySkill = null;

    /// <summary>
    /// Queued directly, or by cmd_Skill_Cancle_Auto when maxChargeCount is 1 or less.
    /// </summary>
    public cmd_Skill_Ready(mfSkillBase skill, CommandManager owner,
        bool force = false, bool immediatly = true)
        : base(owner, force, immediatly)
    {
        _mySkill = skill;
    }

    public override void OnEnter()
    {
        _Finish();
    }

    public override void OnLeave()
    {
        if (!isForceCommand)
        {
            _fsm.SendEvent("cmd_Skill_Ready");
        }
        else
        {
            _fsm.SendEvent("cmd_Skill_Ready_Force");
        }
    }
}
