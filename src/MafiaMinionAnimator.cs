/*
 * Animator for minions that shoot, throw grenades and die through triggers, pick a gun pose from
 * the gun stat and play a shop selection animation. Crouch and Uncrouch only set a busy flag,
 * which CrouchEnd and UncrouchEnd clear; they fire no stance trigger. Agit turns root motion on or
 * off and records the mode.
 */
using UnityEngine;

public class MafiaMinionAnimator : MafiaShooterBaseAnimator {
    protected int trigGrenade;
	protected int trigDeath;
    protected int gunType;
	protected int trigShopIdle;
	protected int trigShopChoosen;

	bool _changingStatus = false;

	protected int combatState;
	protected bool curAgitValue = false;

	public override void Awake()
	{
		base.Awake();
		trigDeath = Animator.StringToHash("TrigDeath");
		trigReload = Animator.StringToHash("TrigReload");
		trigGrenade = Animator.StringToHash("TrigGrenade");
		gunType = Animator.StringToHash("GunType");
		trigShopIdle = Animator.StringToHash("TrigShopIdle");
		trigShopChoosen = Animator.StringToHash("TrigShopChoosen");
		combatState = Animator.StringToHash ("Combat StateMachine");
	}

	public void Agit(bool value)
	{
		if(animator == null)
		{
			return;
		}

		if (value == true)
		{
		}
		
		curAgitValue = value;
		animator.applyRootMotion = value;
	}

	public void PlayShopChoosen()
	{
		if(animator == null)
		{
			return;
		}

		animator.SetTrigger(trigShopChoosen);
	}

	private void Update()
	{
	}

	public override void SetGunInfo(GunStatNameSpace.GunStat gs)
	{
		// Unlike the character animator, no root motion is applied after setting the gun type.
		animator.SetInteger(gunType, (int)gs.stat.AnimationID);
	}
	
	public override bool IsBusy()
	{
		if(_changingStatus)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Leaving agit and crouching marks the minion busy until the crouch end hook clears it.
	/// </summary>
	public override void CombatReady()
	{
		Agit(false);
		Crouch();
	}
	
	public override void Shoot(bool right)
	{
		if(animator == null)
		{
			return;
		}
		// Same trigger choice as the base Shoot, without the debug log.
		int id = 0;

		if (right == false)
		{
			id = trigShot_L;
		}
		else
		{
			id = trigShot_R;
		}
		
		animator.SetTrigger(id);
	}
	
	public override void Crouch()
	{
		if(animator == null)
		{
			return;
		}
		// Only the flag changes here; no crouch trigger is sent to the Animator.
		_changingStatus = true;

	}

	public override void CrouchEnd(){		
		_changingStatus = false;
	}
	
	public override void Uncrouch()
	{
		if(animator == null)
		{
			return;
		}
		
		_changingStatus = true;
	}
	
	public override void UncrouchEnd()
	{
		_changingStatus = false;
	}
	
	public virtual void OnEnable()
	{ 
		if (curAgitValue)
		{
		}
	}
	
	public override void Die()
	{
		if(animator == null)
		{
			return;
		}
		animator.SetTrigger(trigDeath);
	}
	
	public override void Throw()
	{
		if(animator == null)
		{
			return;
		}
		
		animator.SetTrigger (trigGrenade);
	}
		
}
