/*
 * Answers yes/no questions about what the Owner shooter may do right now, reading its crouch
 * state, animator and gun manager. Owner must be assigned before any check runs.
 */
using UnityEngine;

public class BattleShooterControllCenter  
{
	public ShooterBase Owner;
	
	public bool IsAbleToUseThrowItem()
	{
		// Throw items are always refused.
		return false;
	}
	
	public bool IsAnimationBusy()
	{
		return Owner.mafiaAnimator.IsBusy();
	}
	
	public bool IsAbleToFire()
	{	
		if( Owner.crouched == false &&
			null != Owner.gunManager.selectedGun &&
			Owner.gunManager.selectedGun.CanFire())
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsAbleToChangeGun()
	{
		// A swap is only offered when the gun manager holds at least two guns.
		if( null != Owner.gunManager && Owner.gunManager.GunCount >= 2 )
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsAbleToThrow()
	{
		// A missing selected gun does not block throwing; only reloading does.
		if(null != Owner.gunManager && (null == Owner.gunManager.selectedGun || ! Owner.gunManager.selectedGun.IsReloading))
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsAbleToZoom()
	{
		// Every condition must hold. The null checks come first, so the later dereferences are
		// reached only when a selected gun exists.
		if( null != Owner.gunManager && null != Owner.gunManager.selectedGun && Owner.crouched == false && IsAnimationBusy() == false && Owner.gunManager.selectedGun.IsReloading == false && Owner.gunManager.selectedGun.IsEnableZoom() == true)
		{
			return true;
		}
		
		return false;
	}
}
