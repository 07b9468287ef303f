/*
 * Defines status-effect conditions. Each subclass is built by a static Create from an
 * sSEConditionInfo, reading its conditionValue fields as the target, the comparison or the
 * threshold. Conditions are then polled through CheckCondition with the frame time, which by
 * default just returns IsValid. Event-driven conditions subscribe in OnEnable and unsubscribe in
 * OnDisable, setting a flag when the event arrives, so callers must call those two around polling.
 * The base condition and the Percentage condition never pass.
 */
using System;
using UnityEngine;
using MAFIA;

[Serializable]
public class mfSEConditionBase
{
  [SerializeField]
  public sSEConditionInfo data;

  /// <summary>
  /// Only the time-out condition invokes these callbacks. callback receives the duration when the
  /// condition is enabled, and callback1 receives the timer's arrival ratio and remaining time.
  /// </summary>
  public Action<float> callback = null;
  public Action<float, float> callback1 = null;
  
  public virtual bool CheckCondition(System.Single dt)
  {
    return IsValid();
  }

  public virtual bool IsValid()
  {
    return false;
  }

  public virtual void OnEnable()
  {
  }

  public virtual void OnDisable()
  {
  }
}

public class mfSECondition_Percentage : mfSEConditionBase
{
  public static mfSECondition_Percentage Create(sSEConditionInfo data)
  {
    mfSECondition_Percentage instance = new mfSECondition_Percentage() { data = data };
    return instance;
  }
  
  public override bool IsValid()
  {
    return false;
  }
}

public class mfSECondition_Client_Percentage : mfSEConditionBase
{
  public static mfSECondition_Client_Percentage Create(sSEConditionInfo data)
  {
    mfSECondition_Client_Percentage instance = new mfSECondition_Client_Percentage() { data = data };
    return instance;
  }

  public override bool IsValid()
  {
    float value = data.conditionValue1;

    // Draws a value between 0 and 100 and compares it with the percentage conditionValue1 using
    // conditionValue2 as the inequality.
    value = UnityEngine.Random.Range(0f, 100f);

    // A new roll is made on every call. For example, a roll of 30 against a conditionValue1 of 25
    // passes when conditionValue2 selects less-than or equal.
    return Util.CheckInequality(value, (Inequality)data.conditionValue2, data.conditionValue1);
  }
}

public class mfSECondition_False : mfSEConditionBase
{
  public static mfSEConditionBase Create(sSEConditionInfo data)
  {
    mfSEConditionBase instance = new mfSECondition_False() { data = data };
    return instance;
  }

  public override bool IsValid()
  {
    return false;
  }
}
public class mfSECondition_True : mfSEConditionBase
{
  public static mfSEConditionBase Create(sSEConditionInfo data)
  {
    mfSEConditionBase instance = new mfSECondition_True() { data = data };
    return instance;
  }

  public override bool IsValid()
  {
    return true;
  }
}
public class mfSECondition_CheckTargetHp : mfSEConditionBase
{
  public GunBase actorGun = null;
  public Unit actorUnit = null;
  
  public Unit targetUnit = null;
  public float targetHPRatio = 0.0f;
  public Inequality inequality;
  public TargetType targetType;

  ShooterBase actorShooter = null;
  
  public static mfSEConditionBase Create(sSEConditionInfo data, Unit target)
  {
    // conditionValue1 chooses the unit to watch, conditionValue2 the comparison and
    // conditionValue3 the fraction of max HP. Init then resolves the unit once.
    mfSECondition_CheckTargetHp instance = new mfSECondition_CheckTargetHp() 
    { 
      actorUnit = target,
      data = data,
      targetType = (TargetType)data.conditionValue1,
      inequality = (Inequality)data.conditionValue2,
      targetHPRatio = data.conditionValue3,
    };

    instance.Init();

    return instance;
  }

  public void Init()
  {
    // Unlisted target types leave targetUnit null, so IsValid fails for them.
    switch (targetType)
    {
    case TargetType.CAR:            targetUnit = actorUnit.player.GetCar();           break;
    case TargetType.SHOOTER:        targetUnit = actorUnit.player.GetMainShooter();   break;
    case TargetType.DRIVER:         targetUnit = actorUnit.player.GetMainDriver();    break;
    case TargetType.SHOOTER_ATTACKER: targetUnit = actorUnit;                         break;
    // SHOOTER_TARGET resolves no unit here. It keeps the shooter so that each poll can read its
    // current attacking target.
    case TargetType.SHOOTER_TARGET: actorShooter = actorUnit as ShooterBase;          break;
    }
  }

  public override bool CheckCondition(float dt)
  {
    if (targetType == TargetType.SHOOTER_TARGET)
    {
      targetUnit = actorShooter.gunManager.attackingTarget;
    }

    return IsValid(); 
  }

  public override bool IsValid()
  {
    if (targetUnit == null || targetUnit.health == null)
    {
      return false;
    }

    float user = targetUnit.health.currentHP;
    // For example, maxHP 200 with a ratio of 0.3 gives a threshold of 60, and a currentHP of 50 is
    // then compared against 60.
    float target = targetUnit.health.maxHP * targetHPRatio;

    return Util.CheckInequality(user, inequality, target);

  }
}

public class mfSECondition_CheckCarState : mfSEConditionBase
{
  public MAFIA.Player actorPlayer = null;
  public MafiaCar targetUnit = null;
  public DamagedLevel carState;

  public TargetStateType targetStateType;

  public static mfSEConditionBase Create(sSEConditionInfo data, MAFIA.Player actor)
  {
    mfSECondition_CheckCarState instance = new mfSECondition_CheckCarState() {
      data = data,
      actorPlayer = actor,
    };

    instance.Init();

    return instance;
  }

  public void Init()
  {
    // conditionValue2 chooses the malfunction level. The car is resolved only once, at creation.
    targetStateType = (TargetStateType)data.conditionValue2;

    switch (targetStateType)
    {
    case TargetStateType.CAR_MALFUNCTION_1: targetUnit = actorPlayer.GetCar(); carState = DamagedLevel.Damaged1; break;
    case TargetStateType.CAR_MALFUNCTION_2: targetUnit = actorPlayer.GetCar(); carState = DamagedLevel.Damaged2; break;
    case TargetStateType.CAR_MALFUNCTION_3: targetUnit = actorPlayer.GetCar(); carState = DamagedLevel.Damaged3; break;
    default:
      break;
    }
  }

  public override bool CheckCondition(float dt) { return IsValid(); }
  public override bool IsValid()
  {
    if (targetUnit == null)
    {
      return false;
    }

    // Passes only at exactly the expected level: CAR_MALFUNCTION_1 expects Damaged1, so a car at
    // Damaged2 fails.
    if (targetUnit.StateCarDamage == carState )
    {
      return true;
    }

    return false;
  }
}

public class mfSECondition_CheckUnitState : mfSEConditionBase
{
  public MAFIA.Player actorPlayer = null;
  public Unit targetUnit = null;
  public STATE_BASE targetUnitState = null;
  
  public TargetStateType targetStateType;

  TargetType targetType;

  public static mfSEConditionBase Create(sSEConditionInfo data, MAFIA.Player actor)
  {
    mfSECondition_CheckUnitState instance = new mfSECondition_CheckUnitState()
    {
      data = data,
      actorPlayer = actor,
    };

    instance.Init();

    return instance;
  }

  public void Init()
  {
    // conditionValue1 chooses whose stance to read and conditionValue2 which stance.
    targetType = (TargetType)data.conditionValue1;    
    targetStateType = (TargetStateType)data.conditionValue2;

    switch (targetStateType)
    {
    // SHOOTER_SIT is checked as the crouch state. DRIVER reads the main driver, and every other
    // target type reads the main shooter.
    case TargetStateType.SHOOTER_SIT:
      if (targetType == TargetType.SHOOTER || targetType == TargetType.SHOOTER_TARGET || targetType == TargetType.SHOOTER_ATTACKER)
      {
        targetUnit = actorPlayer.GetMainShooter();
      }
      else if( targetType == TargetType.DRIVER )
      {
        targetUnit = actorPlayer.GetMainDriver();
      }
      else
      {
        targetUnit = actorPlayer.GetMainShooter();
      }

      targetUnitState = SHOOTER_STATE.CROUCH; 
      break;

    case TargetStateType.SHOOTER_STAND:
      if (targetType == TargetType.SHOOTER || targetType == TargetType.SHOOTER_TARGET || targetType == TargetType.SHOOTER_ATTACKER)
      {
        targetUnit = actorPlayer.GetMainShooter();
      }
      else if (targetType == TargetType.DRIVER)
      {
        targetUnit = actorPlayer.GetMainDriver();
      }
      else
      {
        targetUnit = actorPlayer.GetMainShooter();
      }

      targetUnitState = SHOOTER_STATE.STAND;
      break;

    default:
      break;
    }
  }

  public override bool CheckCondition(float dt) { return IsValid(); }
  public override bool IsValid()
  {
    if( targetUnit == null )
    {
      return false;
    }

    // Compares the commander's current state with the expected one on every poll. Unlisted stance
    // types keep targetUnit null and always fail.
    if ( targetUnit.commander.stateData.state == targetUnitState )
    {
      return true;
    }

    return false;
  }
}

public class mfSECondition_CheckUnitEvent : mfSEConditionBase
{
  public MAFIA.Player actorPlayer = null;
  public Unit targetUnit = null;
  TargetStateType _targetUnitEvent;

  /// <summary>
  /// Guards against subscribing twice and against erasing a handler that was never added.
  /// </summary>
  bool _registCallback = false;
  bool _ret = false;

  public static mfSEConditionBase Create(sSEConditionInfo data, MAFIA.Player actor)
  {
    mfSECondition_CheckUnitEvent instance = new mfSECondition_CheckUnitEvent()
    {
      data = data,
      actorPlayer = actor,
    };

    instance.Init();

    return instance;
  }

  public override void OnEnable()
  {
    if (targetUnit != null && !_registCallback)
    {
      switch (_targetUnitEvent)
      {
      case TargetStateType.SHOOTER_TAKEASHOT:
        targetUnit.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.RCV_HIT_GUN, _TakeAShot);
        _registCallback = true;
        // Enabling clears the flag, so only hits received after enabling count.
        _ret = false;
        break;
      default:
        break;
      }
    }
  }

  public override void OnDisable()
  {
    if (targetUnit != null && _registCallback)
    {
      switch (_targetUnitEvent)
      {
      case TargetStateType.SHOOTER_TAKEASHOT:
        targetUnit.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.RCV_HIT_GUN, _TakeAShot);
        _registCallback = false;
        _ret = false;
        break;
      default:
        break;
      }
    }
  }

  public void Init()
  {
    _targetUnitEvent = (TargetStateType)data.conditionValue2;

    switch (_targetUnitEvent)
    {
    case TargetStateType.SHOOTER_TAKEASHOT: targetUnit = actorPlayer.GetMainShooter(); break;
    default: break;
    }
  }

  void _TakeAShot(object value)
  {
    // Once set, the flag stays true until OnDisable clears it.
    _ret = true;
  }

  public override bool CheckCondition(float dt) { return IsValid(); }
  public override bool IsValid()
  {
    if (targetUnit == null)
    {
      return false;
    }

    return _ret;
  }
}

public class mfSECondition_TimeOut : mfSEConditionBase
{
  public mfTimer_Obscured timer  = null;
  public bool ret       = false;
  
  public static mfSEConditionBase Create(sSEConditionInfo data)
  {
    mfSECondition_TimeOut instance = new mfSECondition_TimeOut() { data = data };
    instance.Init();
    return instance;
  }

  public void Init()
  {
    if (timer == null)
    {
      timer = new mfTimer_Obscured();
    }

    ret = false;
  }

  public override void OnEnable()
  {
    if (timer != null)
    {
      // conditionValue1 is the timer duration, and the timer restarts on every enable.
      timer.Init(data.conditionValue1);
      timer.SetCallBack(OnTime);
      timer.StartTimer();
    }

    if (callback != null)
      callback(data.conditionValue1);
  }

  void OnTime()
  {
    // Stopping the timer keeps it from firing again, and the final progress is reported once more.
    ret = true;

    timer.StopTimer();

    if (callback1 != null)
      callback1(timer.GetArrivalRatio(), timer.GetRemainTime());

  }

  public override bool CheckCondition(float dt)
  {
    // Progress is reported before the timer advances, so each report reflects the previous frame.
    // The last value comes from OnTime.
    if (callback1 != null)
      callback1(timer.GetArrivalRatio(), timer.GetRemainTime());
    
    timer.Update(dt);

    return IsValid(); 
  }

  public override bool IsValid()
  {
    return ret;
  }
}

public class mfSECondition_GunState : mfSEConditionBase
{
  public BattleObject Owner             = null;

  public BulletGun myGun                = null;
  TargetGunStateType _checkState;

  bool _ret                             = false;
  bool _registCallback                  = false;

  public static mfSEConditionBase Create(sSEConditionInfo data, BulletGun gun)
  {
    mfSECondition_GunState instance = new mfSECondition_GunState()
    {
      data = data,
      myGun = gun,
    };

    instance.Init();

    return instance;
  }

  public void Init()
  {
    // conditionValue2 chooses the gun state; only RELOAD subscribes to an event.
    _checkState = (TargetGunStateType)data.conditionValue2;
    _registCallback = false;
    _ret = false;
  }

  public override void OnEnable()
  {
    if( myGun != null && !_registCallback )
    {
      if (_checkState == TargetGunStateType.RELOAD)
      {
        myGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.RELOAD, _Reloaded);
        _registCallback = true;
      }
    }
  }

  public override void OnDisable()
  {
    if (myGun != null && _registCallback)
    {
      if( _checkState == TargetGunStateType.RELOAD )
      {
        myGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.RELOAD, _Reloaded);
        _registCallback = false;
      }
    }
  }

  public override bool CheckCondition(float dt) { return IsValid(); }
  public override bool IsValid()
  {
    return _ret;
  }

  void _Reloaded(object value)
  {
    // After a reload, the condition stays false while IsContainCri reports true. Otherwise it
    // unsubscribes and becomes true for good, so later reloads no longer change the result.
    if (myGun.magazine.IsContainCri())
    {
      _ret = false;
    }
    else
    {
      if (myGun != null && _registCallback)
      {
        myGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.RELOAD, _Reloaded);
        _registCallback = false;
      }

      _ret = true;
    }
  }
}
