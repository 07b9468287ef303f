/*
 * Drives an AI-controlled shooter by turning the base controller's callbacks into gun, stance and
 * skill commands for the owner's currently selected gun. SetControlledShooter must run first,
 * because every command method reads Owner without a null check. OnEnd_Battle clears the owner
 * through that same method and turns input off. CheckAdditionalBattleEvent repeats the base
 * version's aim-target and duel checks and its car HP tracking, but sends no aim packet.
 */
using UnityEngine;
using MafiaDebug;

public class AIInputController : InputControllerBase
{
    /// <summary>
    /// Holds Owner cast with `as`, so it is null when the shooter is a ShooterBase that is not a
    /// Shooter.
    /// </summary>
    private Shooter OwnerShooter;

    public override void SetControlledShooter(ShooterBase shooter, bool updateUI)
    {
        // The base call stores the shooter as Owner and, for a non-null shooter, points the
        // shooter's inputController back at this controller.
        base.SetControlledShooter(shooter, updateUI);
        Owner = shooter;

        if(Owner != null)
            OwnerShooter = Owner as Shooter;
    }

    public override void OnLoaded_Battle()
    {

    }

    public override void OnStart_Battle()
    {
        // inputControll stays false for the AI, unlike UserInputController, which sets it true at
        // battle start.
        inputControll = false;
    }

    public override void OnEnd_Battle()
    {
        MafiaDebug.Debug.Log("[GameEnd]", "  OnEnd_Battle in AIInputController");
        // Passing null clears Owner; the base skips setting the back-reference when the shooter is
        // null.
        SetControlledShooter(null, false);
        inputControll = false;
    }

    public override void ChangeGunStart()
    {
        // GetNextGunId picks the gun group to switch to, and cmd_Gun_Pack receives both the
        // current selectedGun and that id.
        uint nextGunGroupId = Owner.gunManager.GetNextGunId();
        GunCommandEx.cmd_Gun_Pack(Owner.gunManager.selectedGun, nextGunGroupId);
    }

    public override void ReloadStart()
    {
        GunCommandEx.cmd_Gun_Reload_Smart(Owner.gunManager.selectedGun);
    }

    public override void FireTrigger()
    {
        // FireTrigger and FireDetrigger send matching press and release commands for whichever gun
        // is selected at the moment of each call.
        GunCommandEx.cmd_Gun_Trigger(Owner.gunManager.selectedGun);
    }

    public override void FireDetrigger()
    {         
        GunCommandEx.cmd_Gun_Detrigger(Owner.gunManager.selectedGun);
    }

    public override void OnFire()
    {
    }
   
    public override void CrouchPressed()
    {
        // Stance commands go through ShooterCommandEx with the shooter itself rather than with its
        // gun.
        ShooterCommandEx.cmd_Shooter_Crouch(Owner);
    }

    public override void UncrouchPressed()
    {
        ShooterCommandEx.cmd_Shooter_Stand(Owner);
    }

    public override void CheckAdditionalBattleEvent(bool checkMinTerm)
    {
        MAFIA.Player targetPlayer = null;
        ShooterBase targetShooter = null;

        // Owner must already be set, since this check reads it without testing for null; without
        // an AI flag, an aim target or a target player, the method returns early.
        if(Owner.AI && Owner.gunManager.aimTarget != null)
        {
            targetPlayer = Owner.gunManager.aimTarget.player;
            if(targetPlayer)
            {
                targetShooter = targetPlayer.GetMainShooter();
            }
        }
                   
        if (targetPlayer == null)
            return;

        // The owner's car unit supplies the HP value tracked below.
        Unit owner_car = Owner.player.GetUnit(MAFIA.CharType.Car);

        // The scene manager is null-checked before its battleState is read, and HP tracking runs
        // only in the Duel state.
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null 
            && Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == MAFIA.BattleState.Duel)
        {
            lastHPSyncTime = Time.time;
            float term = checkMinTerm ? MIN_HP_SYNC_TERM : MAX_HP_SYNC_TERM;
            if ((Time.time - lastHPSyncTime > term) || (preCarHP > 0 && owner_car.health.currentHP <= 0))
            {
                lastHPSyncTime = Time.time;
            }
            // preCarHP keeps this call's car HP so the next call can see a drop from above zero to
            // zero or below.
            preCarHP = owner_car.health.currentHP;
        }

    }

    public override void StartSkill(mfSkillBase skill)
    {
        if (skill != null)
        {
            // StartSkill_Net runs on the skill before the DoSkill command is issued; a null skill
            // does nothing.
            skill.StartSkill_Net();
            SkillCommandEx.cmd_Skill_DoSkill(skill);
        }
    }
}
