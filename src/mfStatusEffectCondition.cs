/*
 * Wraps one condition object chosen from a data record and gates it with the activate flag.
 * CreateSECondition picks the condition type from conditionFunctionType. UpdateFrame ticks the
 * condition only while active, and CheckCondition reports its IsValid result. Time-type conditions
 * report remaining time to the owning effect's RemainConditionTime through callback1, which is
 * subscribed and unsubscribed in SetActive. ForceCheck ticks outside the normal frame and makes
 * the next UpdateFrame skip its tick.
 */
using UnityEngine;
using MAFIA;
using MafiaDebug;

public class mfStatusEffectCondition : MonoBehaviour
{
    public mfStatusEffectBase OwnerstatusEffect;

	public sSEConditionInfo SEConditionInfo;
    public BattleObject actor;
    public mfStatusEffectHolder OwnerSEHolder;
	public bool activate = true;
	
	/// <summary>
	/// ForceCheck sets this so the following UpdateFrame skips its tick. Every UpdateFrame clears
	/// it.
	/// </summary>
	bool ForceUpdated = false;
    
    public mfSEConditionBase condition;

	bool _timeCondition = false;

    public void SetActive(bool value)
    {
        activate = value;

        if (OwnerstatusEffect != null && OwnerstatusEffect.info != null)
        {
            // Only time-type conditions are wired to RemainConditionTime, and only when the owner
            // and its info exist.
            if (_timeCondition && !value)
            {
                condition.callback1 -= OwnerstatusEffect.RemainConditionTime;
            }
            else if (_timeCondition && value)
            {
                condition.callback1 += OwnerstatusEffect.RemainConditionTime;
            }
        }

		// condition.OnEnable runs on every activation and never on deactivation.
		if (condition!=null && value)
			condition.OnEnable();
    }

    public bool CheckCondition()
    {
		// A null condition, which the default case of CreateSECondition leaves, never counts as
		// met.
		if (condition == null)
			return false;
		
		return condition.IsValid();
    }
    
    public void UpdateFrame(float dt)
    {
        if (!activate)
            return;

		// The tick is skipped once after ForceCheck, so a frame with a forced check does not
		// advance the condition twice.
		if (condition != null && !ForceUpdated)
			condition.CheckCondition(dt);

		ForceUpdated = false;
    }

	public bool ForceCheck(float dt)
	{
		UpdateFrame(dt);
		// IsValid is read after the tick, so the result includes the dt just applied even if
		// activate was false.
		bool ret = condition.IsValid();
		ForceUpdated = true;
		return ret;
	}

    public void CreateSECondition(sSEConditionInfo info, mfStatusEffectHolder SEHolder)
    {
        OwnerSEHolder = SEHolder;
        SEConditionInfo = info;
        CreateSECondition(SEConditionInfo);
    }

    public void CreateSECondition(sSEConditionInfo conditionData)
    {
        switch (conditionData.conditionFunctionType)
        {
            case StatusEffectCondtionFuntionType.PERCENTAGE:
                condition = mfSECondition_Percentage.Create(conditionData);
                break;
            case StatusEffectCondtionFuntionType.CLIENT_PERCENTAGE:
                condition = mfSECondition_Client_Percentage.Create(conditionData);
                break;
            case StatusEffectCondtionFuntionType.CHECK_HP:
                condition = mfSECondition_CheckTargetHp.Create(conditionData, OwnerSEHolder.OwnerPlayer.GetMainShooter());
                break;
			case StatusEffectCondtionFuntionType.INGAME:
                condition = mfSECondition_True.Create(conditionData);
				break;
			case StatusEffectCondtionFuntionType.OUTGAME:
                condition = mfSECondition_False.Create(conditionData);
				break;
            case StatusEffectCondtionFuntionType.CHECK_STATE:
                // For CHECK_STATE, conditionValue2 selects the check. Car malfunction states use
                // the car check, sit and stand use the unit-state check, and take-a-shot or any
                // other value uses the unit-event check.
                switch ((TargetStateType)conditionData.conditionValue2)
                {
                    case TargetStateType.CAR_MALFUNCTION_1:
                    case TargetStateType.CAR_MALFUNCTION_2:
                    case TargetStateType.CAR_MALFUNCTION_3:
                        condition = mfSECondition_CheckCarState.Create(conditionData, OwnerSEHolder.OwnerPlayer);
                        break;
                    case TargetStateType.SHOOTER_SIT:
                        condition = mfSECondition_CheckUnitState.Create(conditionData, OwnerSEHolder.OwnerPlayer);
                        break;
                    case TargetStateType.SHOOTER_STAND:
                        condition = mfSECondition_CheckUnitState.Create(conditionData, OwnerSEHolder.OwnerPlayer);
                        break;
                    case TargetStateType.SHOOTER_TAKEASHOT:
                    default:
                        condition = mfSECondition_CheckUnitEvent.Create(conditionData, OwnerSEHolder.OwnerPlayer);
                        break;
                }
                break;
            case StatusEffectCondtionFuntionType.TIMEOUT:
                condition = mfSECondition_TimeOut.Create(conditionData);
				// Marks this as a time-type condition so SetActive wires remaining-time reporting.
				_timeCondition = true;
                break;
			case StatusEffectCondtionFuntionType.CHECK_GUN_STATE:
				// Reads actor, so actor must be set before CreateSECondition runs.
				condition = mfSECondition_GunState.Create(conditionData, BattleObject.GetGun(actor) as BulletGun);
				_timeCondition = true;
				break;
            default:
                break;
        }
    }
}
