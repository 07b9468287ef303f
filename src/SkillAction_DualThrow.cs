/*
 * Throws one pooled explosive object at each packet target, alternating hands. Start cancels the
 * skill when there are no targets. Otherwise it plays the custom animation and, for the
 * ANIMATION_END_CALLBACK type, hooks _Fire to the animation's action moment and _End to its end.
 * For the TIME and NONE types, or when no animation plays, it fires right away. TIME then ends
 * after endTime, and NONE ends immediately. Each throwable gets a copy of the packet data, follows
 * its target and explodes on that target's layer.
 */
using UnityEngine;
using System.Collections;

public class SkillAction_DualThrow : SkillActionBase 
{
	[HideInInspector]
    public Transform target;	 	
    public Thrower thrower;
    public ExplosionThowableObj throwableObj;    
	
	public MafiaAnimationType animationType;
	
	Transform leftHandTransform;
	Transform rightHandTransform;
	
	/// <summary>
	/// Which hand throws next; it starts from leftFirst on each run and flips after every thrown
	/// target.
	/// </summary>
	bool orderLeft;
	
	public bool leftFirst = true;
	
	public float endTime;	
	public MAFIA.SKILL_END_TYPE endType = MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK;
	
	void _InitEndCondition()
	{
		if( endType == MAFIA.SKILL_END_TYPE.TIME )
		{
			StartCoroutine(CheckTime());
		}		
	}
	
	IEnumerator CheckTime()
	{
		yield return new WaitForSeconds(endTime);
		_End();
	}

	public override void OnStartState()
	{	
		_SetPaketData();
				
        if (packetData.targets.Count <= 0)
        {			
			// Without targets the skill is cancelled and nothing more runs.
			CancleSkill();
			return;
		}
		_InitEndCondition();				
		
		orderLeft = leftFirst;
		
		bool animating = _StartAnimation();
		
		// With the animation-end type, firing and ending wait for the callbacks of the animation,
		// unless no animation plays.
		if( endType != MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK || !animating )
		{
			_Fire();	
		}
		
		if( endType == MAFIA.SKILL_END_TYPE.NONE || ( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK && !animating ) )
			_End();
	}
	
	bool _StartAnimation()
	{
		if( OwnerBehaviour.mafiaAnimator != null && animationType != MafiaAnimationType.NONE )
		{
			OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(animationType);	
			
			if( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK )
			{
				OwnerBehaviour.mafiaAnimator.actionAnimationCallback += _Fire;
				OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback += _End;
			}
			
			return true;
		}
		
		return false;
	}
	
	void _EndAnimation()
	{
		if( OwnerBehaviour.mafiaAnimator != null )
		{			
			OwnerBehaviour.mafiaAnimator.actionAnimationCallback -= _Fire;
			
			if( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK )
			{
				OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback -= _End;
			}
		}
	}
	
	/// <summary>
	/// Example: 3 targets with leftFirst true throw left, right, left. A target whose unit is not
	/// found is skipped before the flip, so the next found target keeps the same hand. A failed
	/// spawn still flips it.
	/// </summary>
	void _Fire()
	{
		for( int i = 0; i < packetData.targets.Count; i++ )
		{
			// Each target is looked up by unit id; a target whose unit is not found is skipped.
			int targetID = System.Convert.ToInt32(packetData.targets[i].unitId);
			
			Unit target = Singleton.Singleton<BattlePlayerManager>.Instance.GetUnit(targetID);
			if( target == null ) continue;
			
			Transform hand;
			
			if( orderLeft == true )
			{
				hand = OwnerBehaviour.mafiaAnimator.weaponBone_left;
			}
			else
			{
				hand = OwnerBehaviour.mafiaAnimator.weaponBone;			
			}
			
			mfObjectPoolElement createObj = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(throwableObj.gameObject);									
			
			if ( createObj != null )
		    {				
				createObj.Despawn(5.0f);
				
				ExplosionThowableObj myThrowable = createObj.GetComponent<ExplosionThowableObj>();						
				
				// Each throwable gets its own copy of the packet data, taken at throw time.
				myThrowable.packetData.CloneData(ref packetData);												
				
				PluginUtil.InitLocalTransform(myThrowable.transform);
				
				myThrowable.followTarget = target.transform;			
				myThrowable.explosionLayerMaskNum = target.gameObject.layer;			
				myThrowable.follow = true;
				
				// One shared thrower is pointed at the current hand and object just before each
				// Throw.
				thrower.hand = hand;
				thrower.throwableObj = myThrowable;	
				thrower.Throw();			
			};
			
			orderLeft = !orderLeft;
		}
	}
	
	/// <summary>
	/// Unhooks the animator callbacks before ending, so a later animation cannot call _Fire or _End
	/// again.
	/// </summary>
	void _End()
	{
		_EndAnimation();		
		EndState(null);
	}
}
