/*
 * Extends the shooter animator for player characters with death, grenade, ready, search, costume,
 * agit walk and level-up triggers, a gun-type selector, and a face layer blended by health. Crouch
 * and Uncrouch set a busy flag that IsBusy reports until the matching End hook clears it.
 * PlayAgitIdle switches between agit mode, with root motion on and gun type reset to 0, and combat
 * mode, with root motion off.
 */
using UnityEngine;

public class MafiaCharacterAnimator : MafiaShooterBaseAnimator {
    
   

	protected int gunType;


    protected int trigDeath;
    protected int trigGrenade;
	protected int trigReady;
	protected int trigSearch;
	protected int trigProvoke;
	protected int trigProvokeEnd;
	protected int combatState;
    protected int trigCostume;
	protected int trigWalkAgit;
	protected int trigLevelUp;

	/// <summary>
	/// Stays -1 until Awake finds FaceLayer; SetHurtFace does nothing while it is negative.
	/// </summary>
	protected int faceLayerIndex = -1;

	bool _changingStatus = false;

    protected bool curAgitValue = false;

    public override void Awake()
    {
        base.Awake();
		hideToIdleTransition = Animator.StringToHash ("HideToIdleTransition");
		gunType = Animator.StringToHash("GunType");

        trigDeath = Animator.StringToHash("TrigDeath");
        trigGrenade = Animator.StringToHash("TrigGrenade");
		trigReady = Animator.StringToHash("TrigReady");
		trigSearch = Animator.StringToHash("TrigSearch");

		combatState = Animator.StringToHash ("Combat StateMachine");
        trigCostume = Animator.StringToHash("TrigCostume");
		trigWalkAgit = Animator.StringToHash ("TrigAgitAppear");
		trigLevelUp = Animator.StringToHash ("TrigLevelUp");
		if (animator != null)
		{
			faceLayerIndex = animator.GetLayerIndex("FaceLayer");
		}

    }

    public override void OnGameStart()
    {
		// Pushes the stand/crouch ratio held by the shooter base into the Animator when the game
		// starts.
		animator.SetFloat(hideToIdleTransition, _hideToStandRatio);
    }

	public override void SetGunInfo(GunStatNameSpace.GunStat gs)
	{
		animator.SetInteger(gunType, (int)gs.stat.AnimationID);

		// 대기실에서 무기를 장착했을 때 IDLE 상태에서 root motion이 적용되도록 함.
        animator.ApplyBuiltinRootMotion();
	}
	
	public override bool IsBusy()
	{
		if(_changingStatus)
		{
			return true;
		}

		return false;
	}

	public override void CombatReady()
	{
		// Leaving agit mode here turns root motion off and clears curAgitValue.
		PlayAgitIdle(false);
	}

	public override void Shoot(bool right)
	{
		base.Shoot(right);
	}

	public override void Crouch()
	{
		if(animator == null)
		{
			return;
		}

		// IsBusy reports true from here on, until CrouchEnd clears the flag.
		_changingStatus = true;
		base.Crouch();
	}

	public override void CrouchEnd()
	{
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
        // When the object is re-enabled while in agit mode, the gun type is reset to 0 again, as
        // PlayAgitIdle does on entering agit.
        if (curAgitValue)
        {
            animator.SetInteger(gunType, 0);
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

	public virtual void PlayAgitIdle(bool value)
	{
		if(animator == null)
		{
			return;
		}

        if (value == true)
        {
            // 아지트 모드로 변경되었을 때 gunType을 리셋함.
            animator.SetInteger(gunType, 0);
            // The damage layer gets zero weight in agit mode so hit animations do not blend in.
            animator.SetLayerWeight(damageLayer, 0);
        }

        curAgitValue = value;
		animator.applyRootMotion = value;
    }

    public void PlayCostume()
    {
        if (animator == null)
            return;

        animator.SetTrigger(trigCostume);
    }
	public void PlayWalkAgit()
	{
		if(animator == null)
		{
			return;
		}

		animator.SetTrigger (trigWalkAgit);
	}

	public void PlayLevelUp()
	{
		if(animator == null)
		{
			return;
		}
		animator.SetTrigger (trigLevelUp);
	}

	public void PlayBattleReady(bool isEnemy)
	{
		if(animator == null)
		{
			return;
		}

		// Enemies use the opponent ready trigger hashed in the base class; the player's own side
		// uses TrigReady.
		if(isEnemy)
		{
			animator.SetTrigger(trigReadyOpp);

		}
		else
		{
			animator.SetTrigger(trigReady);
		}
	}

	public void TrigSearch()
	{
		if(animator == null)
		{
			return;
		}

		animator.SetTrigger(trigSearch);
	}


	public override void SetHurtFace(float hpRatio)
	{
		if(faceLayerIndex >= 0 && animator != null)
		{
			// Maps health 0.3..1.0 onto 0..1 and inverts it. hpRatio 1.0 gives face weight 0, 0.65
			// gives 0.5, and anything at or below 0.3 gives full weight 1.
			float weight = (hpRatio - 0.3f)/0.7f;
			weight = Mathf.Clamp01(weight);

			animator.SetLayerWeight(faceLayerIndex, 1.0f - weight);
		}
	}
}
