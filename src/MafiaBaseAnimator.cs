/*
 * Drives a character's Unity Animator through cached parameter hashes and relays animation-side
 * events back to game code through optional callbacks. Awake turns the parameter, state and layer
 * names into hashes or an index once, so later calls only set a trigger, float, bool or integer.
 * Reload, damage and gun swap set a speed or blend value before firing their trigger, while custom
 * and cutscene animations write a selector integer first. Subclasses override the virtual hooks
 * such as Crouch, Die and Throw. The FromAnimation methods and EndCustomAnimation forward to
 * whichever callback is assigned.
 */
using UnityEngine;
using System;

public class MafiaBaseAnimator : MonoBehaviour {
	public AudioSource soundAudio = null;
	public Animator animator = null;
	// PelvisBone - RootBone - HeadBone - RightUpperArm - RightForeArm - SpineBone 각각 역참조
	public Transform pelvisBone;
	public Transform rootBone;
	public Transform headBone;
	public Transform rightUpperArm;
	public Transform rightForeArm;
    public Transform leftForeArm;
	public Transform spineBone;
    public Transform weaponBone;
    public Transform weaponPartBone;
    public Transform weaponBone_left;
    public Transform weaponPartBone_left;
	 

	/// <summary>
	/// Parameter and state hashes filled in Awake; NonSerialized keeps them out of scenes and
	/// prefabs, so they come from the names in code rather than saved data.
	/// </summary>
	[NonSerialized]
    protected int trigIdle;
    [NonSerialized]
    protected int trigShot_R;
	[NonSerialized]
	protected int trigShot_L;
	[NonSerialized]
	protected int trigDamage;
	[NonSerialized]
	protected int trigKnockBack;
	[NonSerialized]
    protected int trigChangeGun;
    [NonSerialized]
    protected int trigStartCustomAnimation;
    [NonSerialized]
    protected int trigEndCustomAnimation;
    [NonSerialized]
    protected int intCustomAnimationNum;
	[NonSerialized]
	protected int damageRatio;
	[NonSerialized]
	protected int damageState;
	[NonSerialized]
	protected int damageLayer;
	[NonSerialized]
	protected int changeGunSpeedRatio;


    [NonSerialized]
    protected int trigZoom;
    [NonSerialized]
    protected int trigZoomOff;
    [NonSerialized]
    protected int trigReadyOpp;

	[NonSerialized]
	protected int trigReload;
	[NonSerialized]
	protected int reloadSpeedRatio;
	[NonSerialized]
	protected int reloadLoopSpeedRatio;
	[NonSerialized]
	protected int trigReloadLoopEnd;

    #region callbacks
    /// <summary>
    /// Optional hooks assigned by owning code; each relay method below checks for null first, so
    /// leaving one unassigned simply drops that event.
    /// </summary>
    public Action animationChangedCallback = null;
    public Action changeGunCallback = null;
    public Action endChangeGunCallback = null;
	public Action endReloadCallback = null; 	
	public Action endCustomAnimationCallback = null;
	public Action<int> playCustomAnimationCallback = null;
	public Action actionAnimationCallback = null;
	public Action<int> playSoundCallback = null;
	/// <summary>
	/// _customAni is set when a custom animation starts. _cutsceneAni is set when a cutscene starts
	/// and cleared by EndCustomAnimation, and it is what IsPlayCutsceneAni reports.
	/// </summary>
	bool _customAni = false;
	bool _cutsceneAni = false;
    #endregion

    public bool IsPlayCutsceneAni
	{
		get
		{
			return _cutsceneAni;
		}
	}

	public virtual void Awake() 
	{
		// Replaces any inspector value with the AudioSource on this object, which may be null.
		soundAudio = GetComponent<AudioSource>();

        trigIdle = Animator.StringToHash("TrigIdle");
        trigShot_R = Animator.StringToHash("TrigShot_R");
		trigShot_L = Animator.StringToHash("TrigShot_L");
		trigDamage = Animator.StringToHash("TrigDamage");
		trigKnockBack = Animator.StringToHash("TrigKnockBack");
		damageRatio = Animator.StringToHash("DamageRatio");
		damageState = Animator.StringToHash("Damage Blend Tree");
		
		trigChangeGun = Animator.StringToHash("TrigGunChange");
		changeGunSpeedRatio = Animator.StringToHash("SwapSpeedRatio");
		trigStartCustomAnimation = Animator.StringToHash("TrigStartCustomAnimation");
		intCustomAnimationNum = Animator.StringToHash("IntCustomAnimationNum");
		

		trigReload = Animator.StringToHash("TrigReload");
		reloadSpeedRatio = Animator.StringToHash ("ReloadSpeedRatio");
		reloadLoopSpeedRatio = Animator.StringToHash ("ReloadLoopSpeedRatio");
		trigReloadLoopEnd = Animator.StringToHash ("TrigReloadLoopEnd");

        trigZoom = Animator.StringToHash("TrigZoom");
        trigZoomOff = Animator.StringToHash("TrigZoomOff");

        trigReadyOpp = Animator.StringToHash("TrigReadyOpp");

		// The damage layer is only looked up when the Animator was assigned before Awake;
		// otherwise damageLayer keeps its default 0, the base layer.
		if (animator != null)
		{
			damageLayer = animator.GetLayerIndex("DamageLayer");
		}
				
    }

	public void OnDestroy()
	{
		// Destroys the Animator and AudioSource components, not the GameObject; when an
		// AudioSource exists, its clip reference is cleared first.
		Destroy(animator);
		if (soundAudio != null)
		{
			soundAudio.clip = null;
		}

		Destroy(soundAudio);
	}

	public virtual void SetBack (bool Back) { }

	public virtual void StartKnockBack()
	{
		animator.SetTrigger(trigKnockBack);
	}

	public virtual void OnGameStart() { }
	 
	public virtual void Crouch() 
	{
		ResetShootTrigger();
    }

    public virtual void CrouchEnd() { }

    public virtual void Uncrouch() { }

	public virtual void UncrouchEnd() { }

	public virtual void Throw() { }

	public virtual void SetGunInfo(GunStatNameSpace.GunStat gs) { }

	public virtual bool IsBusy()
	{
		// Base animators never report busy; subclasses that track stance changes override this.
		return false;
	}

	public virtual void CombatReady() { }

	public virtual void Shoot(bool right)
	{
		if(animator == null)
		{
			return;
		}
		int id = 0;

        // right true picks the right-hand shot trigger and false the left-hand one; with no
        // Animator the method returns before this.
        if (right == false)
        {
            id = trigShot_L;
        }
        else
        {
            id = trigShot_R;
        }

		animator.SetTrigger(id);
		MafiaDebug.Debug.Log("[Animation]"," shoot!!");
	}

	public void ResetShootTrigger()
	{
	}

	public void SetAnimatorCullMode(AnimatorCullingMode mode)
	{
		if(animator != null)
		{
			animator.cullingMode = mode;
		}
	}

	public void Idle()
	{
		MafiaDebug.Debug.Log("[Animation]","idle");
		animator.SetTrigger(trigIdle);
	}

	// orgReloadTime : equipedWeapon.orgReloadTime
	// reloadingTime : equipedWeapon.reloadingTime
	public void Reload(float orgReloadTime, float reloadingTime)
	{
		MafiaDebug.Debug.Log("[Animation]","reload");
		if(animator == null)
		{
			return;
		}

		// The speed is set before the trigger so the reload state starts at the new rate. A
		// leftover loop-end trigger is cleared so it cannot end the new reload early.
		SetReloadSpeed(orgReloadTime, reloadingTime);
		animator.ResetTrigger(trigReloadLoopEnd);
		animator.SetTrigger(trigReload);
		ResetShootTrigger();
	}

	public void SetReloadSpeed(float orgReloadTime, float reloadingTime)
	{
		if(animator == null)
		{
			return;
		}

		// Speed is base reload time over current reload time: 2.0 s against 1.0 s gives 2.0, twice
		// as fast. A zero current time is logged and mapped to 999 instead of dividing by zero, so
		// the clip ends almost at once.
		if( reloadingTime == 0)
		{
			MafiaDebug.Debug.LogError("wrong reloadTime! : MafiaBaseAnimator.Reload");
			animator.SetFloat(reloadSpeedRatio, 999);
		}
		else
		{			
			animator.SetFloat(reloadSpeedRatio, orgReloadTime/reloadingTime );
		}
	}

	public void ReloadClipBased(float orgReloadTime, float reloadingTime, int loopCount)
	{
		if(animator == null)
		{
			return;
		}

		// Same order as Reload, but both reload and loop speeds are set; ReloadLoopEnd later fires
		// the loop-end trigger that this call resets.
		SetSpeedReloadClipBased(orgReloadTime, reloadingTime, loopCount);
		animator.ResetTrigger(trigReloadLoopEnd);
		animator.SetTrigger(trigReload);
		ResetShootTrigger();
		
	}

	
	public void SetSpeedReloadClipBased(float orgReloadTime, float reloadingTime, int loopCount)
	{
		// 기존 리로딩 방식(하나씩 재장전)과 비교하여 총알을 집어넣는 루틴에 소모되는 시간이 어느정도인지를 구함
		float orgReadyFixedTime = orgReloadTime*DefsGun.clipBasedReloadReadyRate;
		float orgBulletingFixedTime = orgReloadTime*DefsGun.clipBasedReloadAddingBulletRate* loopCount;
		float orgTime = orgReadyFixedTime + orgBulletingFixedTime;
		
		float newReadyFixedTime = reloadingTime*DefsGun.clipBasedReloadReadyRate;
		float newBulletingFixedTime = reloadingTime*DefsGun.clipBasedReloadAddingBulletRate* loopCount;
		float newTime = newReadyFixedTime + newBulletingFixedTime;
		
        // Both totals share the factor clipBasedReloadReadyRate + clipBasedReloadAddingBulletRate
        // × loopCount, so while it is nonzero the ratio equals orgReloadTime / reloadingTime: 3.0
        // s against 2.0 s gives 1.5 for any loopCount.
        float speedRatio = orgTime/newTime;
        animator.SetFloat(reloadSpeedRatio, speedRatio);
        // The same ratio drives the reload state and the loop state, so both parts scale evenly.
        animator.SetFloat(reloadLoopSpeedRatio, speedRatio);
	}

    public void ReloadLoopEnd()
    {
		if(animator == null)
		{
			return;
		}

		animator.SetTrigger(trigReloadLoopEnd);
    }

	public virtual void Die() 
	{
    }

    public bool IsDamageAnim()
    {
        if (animator == null) 
        {
            return false;
        }

        // True only while the damage layer's current state is the damage blend tree; the short
        // name hash ignores the layer and state-machine path.
        if (animator.GetCurrentAnimatorStateInfo(damageLayer).shortNameHash == damageState)
        {
            return true;
        }

        return false;
    }

    public void Damage()
    {
		// Damage and BigDamage differ only in the blend value passed: 0.5 for a normal hit and 1.0
		// for a big one.
		_Damage(damageRatio, 0.5f);
    }

    public void BigDamage(bool endGame = false)
    {
        _Damage(damageRatio, 1.0f);
    }

	/// <summary>
	/// The damageRatio parameter shadows the field of the same name; callers pass the field, so the
	/// value lands on the DamageRatio float.
	/// </summary>
	private void _Damage(int damageRatio, float value)
	{
		if(animator == null)
		{
			return;
		}

        // knockback 상태 일때 damage animation으로 넘어가지 않는다.
        if (animator.GetCurrentAnimatorStateInfo(damageLayer).IsName("KnockBack") == true)
        {
            return;
        }

        animator.SetFloat(damageRatio, value);
        animator.SetTrigger(trigDamage);   
	}

    public void StartChangeGun(float speedRatio)
    {
		MafiaDebug.Debug.Log("[Animation]"," : StartChangeGun");
        // The swap speed is written before the trigger so the gun-change transition starts at that
        // speed.
        SetSwapAnimationRatio(speedRatio);
		animator.SetTrigger(trigChangeGun);
    }
	
    public void SetSwapAnimationRatio(float speedRatio)
    {
		MafiaDebug.Debug.Log("[Animation]"," : StartChangeGun");
		animator.SetFloat(changeGunSpeedRatio,speedRatio);
    }
	

    public void ChangeGunFromAnimation()
    {
        if (changeGunCallback != null)
        {
            changeGunCallback();
        }
    }

    public void EndChangeGunFromAnimation()
    {
		if(endChangeGunCallback != null)
		{
			endChangeGunCallback();
		}
    }

    public void EndReloadFromAnimation()
    {
        if (endReloadCallback != null)
        {
            endReloadCallback();
        }
    }

	public void EndCustomAnimation()
	{
		// The flag is cleared before the callback runs, so IsPlayCutsceneAni already reads false
		// inside endCustomAnimationCallback.
		_cutsceneAni = false;
		if(endCustomAnimationCallback != null)
		{
			endCustomAnimationCallback();
		}

	}

	public void StartAction()
	{
		if(actionAnimationCallback != null)
		{
			actionAnimationCallback ();
		}
	}
	
	public void SetStartCustomAnimation()
	{
		MafiaDebug.Debug.Log("[Animation]", " SetStartCustomAnimation" + trigStartCustomAnimation);
		// Marks a custom, not cutscene, animation and then takes the shared start path.
		_customAni = true;
		_StartCustomAnimation();
	}

	public void SetStartCutsceneAnimation()
	{
		MafiaDebug.Debug.Log("[Animation]", " SetStartCutsceneAnimation" + trigStartCustomAnimation);
		_cutsceneAni = true;
		_StartCustomAnimation();
	}

	private void _StartCustomAnimation()
	{
		// Fires the start trigger, then passes the selector integer now in the Animator to
		// playCustomAnimationCallback. SetCustomAnimationNum or SetCutsceneAnimationNum wrote that
		// integer just before.
		animator.SetTrigger(trigStartCustomAnimation);
		if(playCustomAnimationCallback != null && intCustomAnimationNum > 0)
		{
			playCustomAnimationCallback(animator.GetInteger(intCustomAnimationNum));
		}
		
	}
	
	public void SetCustomAnimationNum(MafiaAnimationType aniType)
	{

		SetCustomAnimationNum ((int)aniType);
	}
	
	public void SetCustomAnimationNum(int aniNum)
	{
        // The integer is written before the start trigger so the Animator sees the chosen number
        // when it transitions. The whole step runs only when the cached hash is positive.
        if (intCustomAnimationNum > 0)
		{
			animator.SetInteger(intCustomAnimationNum,aniNum);
			
			SetStartCustomAnimation();
		}
    }

	public void SetCutsceneAnimationNum(MafiaAnimationType aniType)
	{
		
		// Same as SetCustomAnimationNum but goes through the cutscene path, which sets the flag
		// reported by IsPlayCutsceneAni.
		if (intCustomAnimationNum > 0)
		{
			animator.SetInteger(intCustomAnimationNum,(int)aniType);
			
			SetStartCutsceneAnimation();
		}
	}

	public void Zoom(bool zoom)
	{
		MafiaDebug.Debug.Log("[Animation]"," Zoom!!");
		if(zoom)
		{
			// Clearing a pending zoom-off trigger first keeps a stale one from firing right after
			// zooming in.
			animator.ResetTrigger(trigZoomOff);
            animator.SetTrigger(trigZoom);
		}
		else
		{
			animator.SetTrigger(trigZoomOff);
		}
		
	}

	public void RunCutsceneAnimation(MafiaAnimationType aniType)
	{
		SetCutsceneAnimationNum(aniType);
	}

    public void RunCustomAnimation(MafiaAnimationType aniType)
    {
		SetCustomAnimationNum(aniType);
    }

    public void StartAnimationByID(int animationId)
    {
        // Values not defined in MafiaAnimationType are ignored, so an unknown id plays nothing.
        if(Enum.IsDefined(typeof(MafiaAnimationType), animationId) == true)
        {
            RunCustomAnimation((MafiaAnimationType)animationId);
        }
    }

    public void PlaySoundFromAnimation(int type)
    {
        if (playSoundCallback != null)
        {
            playSoundCallback(type);
        }
    }
    //Animation에서 직접 사운드 소스를 링크 시키고 재생시키는 경우에 호출(드릴 사용)
    public void PlaySound(UnityEngine.Object clipObj)
    {
        if (soundAudio != null)
        {
            // Objects that are not AudioClips are ignored. PlayOneShot lets the clip overlap other
            // sounds on the same source.
            if (clipObj is AudioClip)
            {
                AudioClip clip = clipObj as AudioClip;
                if (clip != null)
                {
                    soundAudio.PlayOneShot(clip);
                }
            }
        }
    }

	/// <summary>
	/// The base version does nothing; MafiaCharacterAnimator overrides it with a face-layer blend.
	/// </summary>
	public virtual void SetHurtFace(float hpRatio)
	{
	}

}
