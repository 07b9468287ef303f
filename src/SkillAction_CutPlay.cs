/*
 * Plays a custom owner animation and spawns helper objects, then ends according to endType. TIME
 * ends through a coroutine after time seconds. ANIMATION_END_CALLBACK ends on the animator's end
 * callback, which is hooked in OnEnable and unhooked in OnDisable or on end. NONE ends
 * immediately. Non-receiver ends send an empty relay packet, and the state finishes when
 * RecvPacket arrives. A receiver runs the same start and then moves to its ready state.
 */
using UnityEngine;
using System.Collections;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class SkillAction_CutPlay : SkillControllerBase
{
	public MafiaAnimationType animationType;
	public float time;

	public GameObject[] runObject;
	
	public MAFIA.SKILL_END_TYPE endType = MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK;
		
	/// <summary>
	/// Only the TIME type needs a timer; the other types end through callbacks or at once.
	/// </summary>
	void _InitEndCondition()
	{
		if( endType == MAFIA.SKILL_END_TYPE.TIME )
		{
			StartCoroutine(CheckTime());
		}
	}
	
	/// <summary>
	/// Scaled wait: time is measured in game seconds.
	/// </summary>
	IEnumerator CheckTime()
	{
		yield return new WaitForSeconds(time);
		_OnEndState();
	}
	
	void _StartState()
	{		
		_SetPaketData();
		_InitEndCondition();
		bool animating = _StartAnimation();
		CreateUnObject();
		
		// The NONE end type finishes right away, without waiting for the animation or the timer.
		if( endType == MAFIA.SKILL_END_TYPE.NONE )
			EndState(null);
		// With no animation to wait for, the animation-end type ends at once too.
		else if( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK && !animating )
			_OnEndState();
	}

	protected override void _RunManual() 
	{	
		_StartState();
	}

	protected override void _RunAuto() 
	{
		_StartState();
	}

	protected override void _RunReceiver() 
	{		
		_StartState();
		
		SelectReadyState();
	}
	
	/// <summary>
	/// Hooks the end callback while the component is enabled. _AddCallBack records the hook so the
	/// unhook in _DisableCallback happens at most once.
	/// </summary>
	void OnEnable()
	{
		if( OwnerBehaviour.mafiaAnimator != null && animationType != MafiaAnimationType.NONE )
		{
			if( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK )
			{				
				OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback += _OnEndState;
			}
			
			// The flag is set even for other end types; _DisableCallback checks endType again
			// before unhooking.
			_AddCallBack = true;
		}
	}
	
	void OnDisable()
	{		
		_DisableCallback();	
	}	
	
	bool _AddCallBack = false;
	
	void _DisableCallback()
	{
		if( OwnerBehaviour.mafiaAnimator != null && _AddCallBack )
		{		
			if( endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK )
			{				
				OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback -= _OnEndState;			
			}
			
			_AddCallBack = false;
		}
	}
	
	bool _StartAnimation()
	{
		if( OwnerBehaviour.mafiaAnimator != null && animationType != MafiaAnimationType.NONE )
		{
			OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(animationType);			
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Receivers do nothing here and end only when RecvPacket arrives. The other controller types
	/// unhook first, so a later animation end cannot send a second packet.
	/// </summary>
	void _OnEndState()
	{
		switch(OwnerBehaviour.controllerType)
		{
		case MAFIA.SKILL_CONTROLLER_TYPE.MANUAL:
		case MAFIA.SKILL_CONTROLLER_TYPE.AUTO:
		case MAFIA.SKILL_CONTROLLER_TYPE.TEST:						
			_DisableCallback();		
			_SendPacket();
			break;
		}
	}
	
	void _SendPacket()
	{
		SkillRelayDataInfos sendData = SkillDataConvertor.CreateEmptyPacket();
		
		if( sendData != null )
		{
			SendPacket(sendData);
		}
	}
	
	public override void RecvPacket (SkillRelayDataInfos data)
	{
		EndState(null);
	}
	
	/// <summary>
	/// Spawned objects are attached to the owner object, or to the animator when there is no owner
	/// object. Each despawns after 5 seconds.
	/// </summary>
	void CreateUnObject()
	{
		Transform parentTransform;
		
		if( OwnerBehaviour.OwnerObj == null )
		{
			parentTransform = OwnerBehaviour.mafiaAnimator.transform;
		}
		else
		{
			parentTransform = OwnerBehaviour.OwnerObj.transform;
		}
		
		for( int i = 0; i < runObject.Length; i++ )
		{
			mfObjectPoolElement createObj = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(runObject[i]);
			
			if ( createObj != null )
			{
				createObj.Despawn(5.0f);						
				createObj.transform.parent = parentTransform.transform;
				PluginUtil.InitLocalTransform(createObj.transform);
			}
		}
	}
}
