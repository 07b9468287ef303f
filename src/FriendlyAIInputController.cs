/*
 * Drives a friendly AI shooter by mapping the base controller's callbacks to gun, stance and skill
 * commands on the selected gun. Owner and OwnerShooter refer to the same shooter once one is set,
 * and the methods read either of them. SetControlledShooter must therefore assign a shooter before
 * any command runs. UpdateAim only draws a debug line along the aim direction, and
 * CheckAdditionalBattleEvent tracks the car's HP during duels without sending aim packets.
 */
using UnityEngine;

public class FriendlyAIInputController : InputControllerBase
{
    /// <summary>
    /// No cast is needed here, so this holds the same ShooterBase reference as Owner.
    /// </summary>
    private ShooterBase OwnerShooter;

    public override void SetControlledShooter(ShooterBase shooter, bool updateUI)
    {
        base.SetControlledShooter(shooter, updateUI);
        Owner = shooter;

        // OwnerShooter is assigned only for a non-null shooter.
        if (Owner != null)
            OwnerShooter = Owner;
    }

    public override void OnLoaded_Battle()
    {

    }

    public override void OnStart_Battle()
    {
        inputControll = false;
    }

    public override void OnEnd_Battle()
    {
        // Clearing the shooter with null removes it from Owner and ends input for this controller.
        SetControlledShooter(null, false);
        inputControll = false;
    }

    public override void ChangeGunStart()
    {
        // Packs the current gun toward the next gun group id reported by the gun manager.
        uint nextGunGroupId = OwnerShooter.gunManager.GetNextGunId();
        GunCommandEx.cmd_Gun_Pack(OwnerShooter.gunManager.selectedGun, nextGunGroupId);
    }

    public override void ReloadStart()
    {
        GunCommandEx.cmd_Gun_Reload_Smart(Owner.gunManager.selectedGun);
    }

    public override void FireTrigger()
    {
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
        // Crouch uses OwnerShooter and stand uses Owner, which are the same object after
        // SetControlledShooter.
        ShooterCommandEx.cmd_Shooter_Crouch(OwnerShooter);
    }

    public override void UncrouchPressed()
    {
        ShooterCommandEx.cmd_Shooter_Stand(Owner);
    }

    public override void UpdateAim()
    {
        // The line runs from the current muzzle along aimDirection scaled by 10, so its length is
        // ten times that vector's magnitude. For example, a direction of length 0.5 gives a 5-unit
        // line.
        MafiaDebug.Debug.DrawLine(Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle().position, Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle().position + Owner.gunManager.aimDirection * 10);
    }

    public override void CheckAdditionalBattleEvent(bool checkMinTerm)
    {
        MAFIA.Player targetPlayer = null;
        ShooterBase targetShooter = null;

        // Owner must be set here, because this check reads it before any null test.
        if (Owner.AI && Owner.gunManager.aimTarget != null)
        {
            targetPlayer = Owner.gunManager.aimTarget.player;
            if (targetPlayer)
            {
                targetShooter = targetPlayer.GetMainShooter();
            }
        }

        if (targetPlayer == null)
            return;

        Unit owner_car = Owner.player.GetUnit(MAFIA.CharType.Car);

        // This version reads the scene manager without a null check, so GetManager must be
        // non-null whenever an aim target exists.
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == MAFIA.BattleState.Duel)
        {
            lastHPSyncTime = Time.time;
            float term = checkMinTerm ? MIN_HP_SYNC_TERM : MAX_HP_SYNC_TERM;
            if ((Time.time - lastHPSyncTime > term) || (preCarHP > 0 && owner_car.health.currentHP <= 0))
            {
                lastHPSyncTime = Time.time;
            }
            // Stores this call's car HP for the next call's comparison against zero.
            preCarHP = owner_car.health.currentHP;
        }
    }
}
