/*
 * A casting state that succeeds after castingTime unless damage interrupts it first. On start it
 * resets the interrupt budget, shows the hp bar as a gauge, plays the cast animation, starts the
 * timer and subscribes to the owning unit's damage callback. Update drives the timer each frame.
 * Damage lowers the budget by its amount (HP) or by one per hit (COUNT), and reaching zero moves
 * to nextState_fail. When the timer ends, EndState is called with no next state.
 */
using UnityEngine;
using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillCastBase : SkillStateBase
{
    public SkillStateBase nextState_fail; 
	public MAFIA.SKILL_CAST_INTURRUPT_TYPE inturruptType;
	public float inturruptValue;	
	private float nowInturruptValue;

	public float castingTime;		// 몇초간 캐스팅되는지. 이 시간이 끝나면 성공.

	public MafiaAnimationType castAnimationType;

	public MafiaHpBar hpBar;

	/// <summary>
	/// Once set, further damage is ignored, so the state cannot end twice.
	/// </summary>
	private bool end = false;
	private HealthSystem healthSystem;
    private MAFIA.mfTimer timer = new MAFIA.mfTimer();
	/// <summary>
	/// Only hides the bar; cancelling does not stop the timer or unsubscribe.
	/// </summary>
	public override void OnCancle ()
	{
		if(hpBar != null && hpBar.gameObject.activeSelf)
			hpBar.gameObject.SetActive(false);
	}
	
    public override void OnStartState()
    {
		end = false;
		nowInturruptValue = inturruptValue;
        _ActivateHpbar();
        _StartAnimation();
		_SetEndCallback();
		_registerCallBacks();
    }

    public override void OnEndState()
    {
        base.OnEndState();
        _DeactivateHpbar();
		_unRegisterCallBacks();
    }

	private void _ActivateHpbar()
	{
		if(hpBar == null)
			return;

		switch(inturruptType)
		{
		case MAFIA.SKILL_CAST_INTURRUPT_TYPE.HP:
		// The bar starts full and follows the animator's root bone when there is one.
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
		// Cached on the first start. A gun owner gets no health system, so its casts are never
		// interrupted.
		if(healthSystem == null)
		{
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
	}

	private void _unRegisterCallBacks()
	{
		if(healthSystem != null)
		{
			healthSystem.onDamageHpCallback -= Damaged;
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
				// Example: with inturruptValue 3, the third hit with positive damage fails the
				// cast.
				nowInturruptValue--;
			}
			break;
		default:
			return;
		}

		if(nowInturruptValue <= 0f)
		{
			nowInturruptValue = 0f;
			_Fail();
		}

		// The bar is updated after a failure too, so it shows empty. The check guards the ratio
		// against a zero divisor.
		if(hpBar != null && inturruptValue != 0f)
		{
			hpBar.SetHp(nowInturruptValue / inturruptValue);
		}
	}

    public void Update()
    {
        timer.Update(Time.deltaTime);
    }

    private void _StartAnimation()
    {
        if (OwnerBehaviour.mafiaAnimator != null)
        {
            OwnerBehaviour.mafiaAnimator.SetCustomAnimationNum(castAnimationType);
        }
    }


    private void _SetEndCallback()
    {
        // A castingTime of zero or less never starts the timer, so the cast then ends only through
        // failure.
        if (castingTime > 0f)
        {
            timer.Init(castingTime);
            timer.SetCallBack(_End);
            timer.StartTimer();
        }
        else
        {
            timer.StopTimer();
        }
    }

	/// <summary>
	/// Clearing the callback keeps the timer from calling _End after the state has moved on.
	/// </summary>
	private void _End()
	{
        end = true;
        timer.StopTimer();
        timer.SetCallBack(null);
		EndState (null);
	}

	private void _Fail()
	{
        end = true;
        timer.StopTimer();
        timer.SetCallBack(null);
		EndState (nextState_fail);
	}

}
