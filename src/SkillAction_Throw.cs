/*
 * Drives a throw skill. It plays an optional custom animation, relays an empty skill packet when
 * the throw point is reached, and on receiving the relay launches the throwable object at each
 * packet target that resolves to a unit. Animator callbacks registered in OnEnable route the
 * animation's action event to _Fire and, for ANIMATION_END_CALLBACK, its end event to _End;
 * _DisableCallback removes them. Manual, auto and test controllers send the packet, while other
 * controller types only receive it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MafiaPacket;

public class SkillAction_Throw : SkillControllerBase
{
	#region Unity Editor Data
	public MAFIA.SKILL_END_TYPE endType = MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK;

	[HideInInspector]
	public Transform target;

	public Thrower thrower;
	public ExplosionThowableObj throwableObj;

	public MafiaAnimationType animationType;
	public float endTime;
	#endregion

	private Transform handTransform;
	/// <summary>
	/// Set when callbacks are added and cleared when they are removed, so _DisableCallback unhooks
	/// them at most once after each OnEnable.
	/// </summary>
	private bool _AddCallBack;

    private void _InitEndCondition()
    {
        if (endType == MAFIA.SKILL_END_TYPE.TIME)
        {
            StartCoroutine(CheckTime());
        }
    }

    private IEnumerator CheckTime()
    {
        // WaitForSeconds uses scaled time, so endTime stretches when Time.timeScale is below 1.
        yield return new WaitForSeconds(endTime);
        _End();
    }

	private void _ForceSit()
	{
		if (OwnerBehaviour != null && OwnerBehaviour.OwnerSkill != null && OwnerBehaviour.OwnerSkill.OwnerShooter != null)
		{
			ShooterCommandEx.cmd_Shooter_Crouch(OwnerBehaviour.OwnerSkill.OwnerShooter,true);
		}
	}

	private void _Throw()
	{
        _SetPaketData();

		// With no targets the skill is cancelled and nothing more runs.
		if (packetData.targets.Count <= 0)
		{
			CancleSkill();
			return;
		}

        _InitEndCondition();

		if (handTransform == null)
			handTransform = OwnerBehaviour.mafiaAnimator.weaponBone;

		// _Fire runs right away unless the end type waits for the animation and an animation
		// actually started; with no animation there would be no callback to trigger it.
		bool animating = _StartAnimation();
		//애니메이션 종료시 쓰로잉1.
		if (endType != MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK || !animating)
		{
			_Fire();
		}

        //특정시간 후 던짐 종료.
        if (endType == MAFIA.SKILL_END_TYPE.TIME)
        {
            EndState();
        }
	}

    protected override void _RunManual()
    {
        _Throw();
    }

    protected override void _RunAuto()
    {
        _Throw();
    }

	protected override void _RunReceiver()
	{
		_ForceSit();
		_Throw();

		// Receivers crouch the shooter first, then call SelectReadyState after the throw has
		// started.
		SelectReadyState();
	}

	void OnEnable()
	{
		OwnerBehaviour.mafiaAnimator.actionAnimationCallback += _Fire;
		//애니메이션 끝날 때 종료 시.
		if (endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK)
		{
			OwnerBehaviour.mafiaAnimator.playCustomAnimationCallback += _CancleAnimation;
			OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback += _End;
		}
		_AddCallBack = true;
	}

	void OnDisable()
	{
		_DisableCallback();
	}

	void _DisableCallback()
	{
		if (OwnerBehaviour.mafiaAnimator != null && _AddCallBack)
		{
			OwnerBehaviour.mafiaAnimator.actionAnimationCallback -= _Fire;
			//애니메이션 끝날 때 종료 시.
			if (endType == MAFIA.SKILL_END_TYPE.ANIMATION_END_CALLBACK)
			{
				OwnerBehaviour.mafiaAnimator.playCustomAnimationCallback -= _CancleAnimation;
				OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback -= _End;
			}
			_AddCallBack = false;
		}
	}

	bool _StartAnimation()
	{
		if (OwnerBehaviour.mafiaAnimator != null)
		{
			if (animationType != MafiaAnimationType.NONE)
			{
				OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(animationType);
				return true;
			}
		}
		return false;
	}

	void _EndAnimation()
	{

	}

	void _Fire()
	{
		// Cancelling is locked before the packet goes out; RecvPacket releases the lock.
		OwnerBehaviour.LockCancle();
		_End();
	}

	void _CancleAnimation(int aniType)
	{
		// Starting this skill's own animation is not a cancel; any other custom animation cancels
		// the behaviour for sending controllers.
		if ((int)animationType == aniType)
			return;
		switch (OwnerBehaviour.controllerType)
		{
			case MAFIA.SKILL_CONTROLLER_TYPE.MANUAL:
			case MAFIA.SKILL_CONTROLLER_TYPE.AUTO:
			case MAFIA.SKILL_CONTROLLER_TYPE.TEST:
			{
				_DisableCallback(); 
				OwnerBehaviour.CancleBehaviour();
			}
			break;

			default:
			return;
		}
	}

	void _End()
	{
		switch (OwnerBehaviour.controllerType)
		{
			case MAFIA.SKILL_CONTROLLER_TYPE.MANUAL:
			case MAFIA.SKILL_CONTROLLER_TYPE.AUTO:
			case MAFIA.SKILL_CONTROLLER_TYPE.TEST:
			{
				_DisableCallback(); 
				_SendPacket();
			}
			break;

			default:
			return;
		}
	}

	void _SendPacket()
	{
		SkillRelayDataInfos relayPacket = SkillDataConvertor.CreateEmptyPacket();

		if (relayPacket != null)
		{
			SendPacket(relayPacket);
		}
	}

	public override void RecvPacket (SkillRelayDataInfos data)
	{
		OwnerBehaviour.ReleaseCancle();
		// Each target reuses the single throwableObj: its packet data, transform, follow target
		// and explosion layer are overwritten per unit before thrower.Throw.
		for(int i=0;i<packetData.targets.Count;i++)
		{
			int targetUnitId = System.Convert.ToInt32(packetData.targets[i].unitId);
			Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(targetUnitId);
			if (unit != null)
			{
				ExplosionThowableObj throwableObj = this.throwableObj;
				throwableObj.packetData.CloneData(ref packetData);
				PluginUtil.InitLocalTransform(throwableObj.transform);
				throwableObj.followTarget = unit.transform;
				throwableObj.explosionLayerMaskNum = unit.gameObject.layer;
				throwableObj.follow = true;
				throwableObj.targetUnit = unit;

				thrower.hand = handTransform;
				thrower.throwableObj = throwableObj;

				thrower.Throw();
			}
		}
		EndState();
	}
}
