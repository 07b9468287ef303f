/*
 * A channelled spawn skill that repeats an action animation until the cast time runs out or damage
 * interrupts it, then sends spawn requests. On start it resets its counters, shows the interrupt
 * bar, and subscribes to damage and to the animator's end-of-custom-animation callback. With an
 * animator, it starts one coroutine that succeeds after castTime and another that plays the start
 * animation, then the action animation and effect after spawnTickTime. Each time a custom
 * animation ends, _CallbackAction hides the effect and starts the loop coroutine, which waits and
 * acts again. Success and failure both play their animation, send one SkillFire packet per spawn
 * slot and end with no next state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillSpawnCast : SkillStateBase
{
	public List<SKILL_SPAWN_SLOT_NUM> spawnIds;
    public SKILL_CAST_INTURRUPT_TYPE inturruptType;
    public float inturruptValue;

    public int castStartAniNum;
    public int castLoopAniNum;
    public int skillActionAniNum;
    public int castSuccessAniNum;
    public int castFailAniNum;

    public float castTime = 10f;
    public float spawnTickTime = 3f;

	public BattleObjectEffect actionEffect;

	public MafiaHpBar hpBar;

	private bool end = false;
	private int spawnCount = 0;
	private float nowInturruptValue;
    private HealthSystem healthSystem;

    public override void OnStartState()
    {
		_InitObjects();
		_ActivateHpbar();
		_registerCallBacks();
		

        // With no animator, no coroutine runs, so only damage can end the state.
        if (OwnerBehaviour.mafiaAnimator != null)
        {
            StartCoroutine(_StartSkill());
            StartCoroutine(_SuccessSkill());
        }
    }

    public override void OnEndState()
    {
        base.OnEndState();
        actionEffect.gameObject.SetActive(false);
		_DeactivateHpbar();
		_unRegisterCallBacks();
    }

	private void _InitObjects()
	{
		// actionEffect must be assigned, because it is used here without a null check.
		actionEffect.actor = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);
		actionEffect.gameObject.SetActive(false);
		spawnCount = 0;
		end = false;
	}
	private void _ActivateHpbar()
	{
		nowInturruptValue = inturruptValue;
		if(hpBar == null)
			return;

		switch(inturruptType)
		{
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.HP:
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.COUNT:
			nowInturruptValue = inturruptValue;
			hpBar.gameObject.SetActive(true);
			hpBar.SetHp(1f);
			if (OwnerBehaviour != null && OwnerBehaviour.mafiaAnimator != null)
			{
				hpBar.follow = OwnerBehaviour.mafiaAnimator.rootBone;
			}
			break;
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.NONE:
			_DeactivateHpbar();
			break;
		} 
	}

	private void _DeactivateHpbar()
	{
		if(hpBar != null)
		{
			hpBar.gameObject.SetActive(false);
		}
	}

	private void _registerCallBacks()
	{
		if(healthSystem == null)
		{
			// Same caching as the plain cast: a gun owner gets no health system and is never
			// interrupted.
			if (OwnerBehaviour.OwnerObj != null && OwnerBehaviour.OwnerObj.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.GUN)
			{
                Unit unit = OwnerBehaviour.OwnerObj as Unit;
				if (unit != null)
				{
					healthSystem = unit.health;
				}
			}
		}

		if(healthSystem != null)
		{
			healthSystem.onDamageHpCallback += Damaged;
		}

		if (OwnerBehaviour.mafiaAnimator != null)
		{
            // While subscribed, every end of a custom animation restarts the action loop.
            OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback += _CallbackAction;
		}
	}

	private void _unRegisterCallBacks()
	{
		if(healthSystem != null)
		{
			healthSystem.onDamageHpCallback -= Damaged;
		}

		if (OwnerBehaviour.mafiaAnimator != null)
		{
            OwnerBehaviour.mafiaAnimator.endCustomAnimationCallback -= _CallbackAction;
		}
	}

	public void Damaged(float damage, float hpRatio)
	{
		if(end)
			return;

		switch(inturruptType)
		{
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.HP:
			if(damage > 0f)
			{
				nowInturruptValue -= damage;
			}
			break;
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.COUNT:
			if(damage > 0f)
			{
				nowInturruptValue--;
			}
			break;
		default:
			return;
		}

		// Reaching zero fails the cast, but the spawn requests are still sent in _End.
		if(nowInturruptValue <= 0f)
		{
			nowInturruptValue = 0f;
			_EndFail();
		}

		if(hpBar != null && inturruptValue != 0f)
		{
			hpBar.SetHp(nowInturruptValue / inturruptValue);
		}
	}


    /// <summary>
    /// Runs alongside the action loop. The success animation and spawn happen when castTime
    /// elapses.
    /// </summary>
    private IEnumerator _SuccessSkill()
    {
        yield return new WaitForSeconds(castTime);

        _EndSuccess();
    }

    private IEnumerator _StartSkill()
    {
        OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castStartAniNum);

        yield return new WaitForSeconds(spawnTickTime);

        _ActionSkill();
    }

    private IEnumerator _LoopSkill()
    {
        OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castLoopAniNum);

        yield return new WaitForSeconds(spawnTickTime);

        _ActionSkill();
    }

    private void _ActionSkill()
    {
        actionEffect.gameObject.SetActive(true);
        OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(skillActionAniNum);
    }

    /// <summary>
    /// Each completed custom animation starts a fresh loop coroutine after the effect is hidden.
    /// </summary>
    private void _CallbackAction()
    {
        actionEffect.gameObject.SetActive(false);
		spawnCount++;
        StartCoroutine(_LoopSkill());
    }

    private void _EndFail()
    {
        if (OwnerBehaviour.mafiaAnimator != null)
        {
            OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castFailAniNum);
        }
		_End();
    }

    private void _EndSuccess()
    {
		// Reached only from the coroutine that starts when an animator exists, so no null check is
		// needed here.
		OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castSuccessAniNum);
		_End();
    }

	private void _End()
	{
		// Spawning runs on both success and failure. StopAllCoroutines then halts the pending
		// success wait and the action loop.
		_Spawn();
		StopAllCoroutines();
		end = true;
		EndState(null);
	}
	
    private void _Spawn()
    {
        // Only a Unit owner sends requests. Each spawn slot maps through skillData.GetId to one
        // id, which is sent with gun id 0 and an empty target list.
        var unit = OwnerBehaviour.OwnerObj as Unit;
        if (unit != null)
        {
			for (int i = 0; i < spawnIds.Count; i++)
			{
				var id = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(spawnIds[i]);
                BattleServerClient.Instance.sendPacketHandler.SendSkillFire(unit.player.playerInfo.playerData.player_id, unit.unitBaseInfo.nUnitId, 0, (int)OwnerBehaviour.OwnerSkill.skillData.skillId, id, new MafiaPacket.SkillTargetInfos());
			}
		}
    }
}
