/*
 * Shows pooled visual effects on a battle object while this component is enabled. Enabling spawns
 * the start effect on a resolved target and subscribes for update events; each qualifying event
 * spawns the update effect and keeps the instances in a list. Disabling despawns those instances,
 * spawns the end effect and unsubscribes. The target is resolved again on every show from the
 * actor's object type and effectTargetType. effetTargetType limits showing to the locally
 * controlled player, to other players, or to both. The actor must be assigned before the effect
 * can show, because every entry point returns early while it is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using MafiaDebug;
using MAFIA;
using Singleton;

public class BattleObjectEffect : MonoBehaviour
{
  [HideInInspector]
  public BattleObject actor               = null;
  [HideInInspector]
  public BattleObject target              = null;

  public BATTLE_EVENT_TYPE effetConditionType;
  public BATTLE_EFFECT_TARGET_TYPE effectTargetType;
  public BATTLE_EFFECT_POSITION_TYPE effectPositionType;

  public GameObject startEffect           = null;
  public GameObject updateEffect          = null;
  public GameObject endEffect             = null;

  public bool awakeLoad = true;

  public BATTLE_EFFECT_CONTROLLED_TYPE effetTargetType = BATTLE_EFFECT_CONTROLLED_TYPE.BOTH;

  mfEffectEventCallbackHandler callbackHandler  = new mfEffectEventCallbackHandler();
  List<BattleObjectEffectRegistCallBackData> registCallBack = new List<BattleObjectEffectRegistCallBackData>();

  List<mfObjectPoolElement> updateEffecs = new List<mfObjectPoolElement>();

  void Awake()
  {
    if (awakeLoad)
    {
      // Each assigned prefab gets its own pool of 10 instances, with growth turned off.
      ObjectPoolData data = new ObjectPoolData();

      data.initSize = 10;
      data.increasement = false;

      if( startEffect != null )
        Singleton<mfObjectPoolManager>.Instance.CreatePool(startEffect, data);
      
      if( updateEffect != null )
        Singleton<mfObjectPoolManager>.Instance.CreatePool(updateEffect, data);

      if( endEffect != null )
        Singleton<mfObjectPoolManager>.Instance.CreatePool(endEffect, data);
    }
  }

  public void ShowStartEffect()
  {
    // Skipped while inactive, because OnEnable calls _ShowEnableEffect itself once the object
    // becomes active.
    if( gameObject.activeInHierarchy )
      _ShowEnableEffect();
  }

  void Start()
  {
  }

  void _DeactivateUpdateEffects()
  {
    // Only instances that came from a pool are despawned. The list is emptied either way, so no
    // entry can be despawned twice by a later call.
    for (int i = 0; i < updateEffecs.Count; i++)
    {
      if (updateEffecs[i].spawnedFromPool)
        updateEffecs[i].Despawn();
    }
    updateEffecs.Clear();
  }
  
  void OnDisable()
  {
    if (actor == null || !_CanShow())
      return;

    // The target is resolved from the actor's current state, not reused from enable, so the end
    // effect lands on whatever the actor now maps to.
    _SetTarget();
    
    _DeactivateUpdateEffects();

    if ( target != null && endEffect != null )
      target.effectManager.CreateEffect(effectPositionType, endEffect);

    // Subscriptions exist only when updateEffect is set, which matches the condition
    // _ShowEnableEffect used when registering them.
    if ( target != null && updateEffect != null )
      _UnregistCallback( effetConditionType, _CallBackEventFunction );
  }

  void OnEnable()
  {
    _ShowEnableEffect();
  }

  void _ClearCallbacks()
  {
    registCallBack.Clear();
  }

  void _UnregistCallback( BATTLE_EVENT_TYPE eventType, Action<object> callBack)
  {
    // Removes every registration recorded by _RegistCallback through the handler's last known
    // event source.
    for (int i = 0; i < registCallBack.Count; i++)
    {
      callbackHandler.UnregisterCallback(registCallBack[i].eventType, registCallBack[i].callBack);
    }
  }

  void _RegistCallback(BattleObject target, BATTLE_EVENT_TYPE eventType, Action<object> callBack)
  {
    // The event and callback pair is recorded so it can be removed on disable. Registering can
    // invoke the callback at once with 0 when the event type has no event source.
    BattleObjectEffectRegistCallBackData data = new BattleObjectEffectRegistCallBackData();
    data.eventType = eventType;
    data.callBack = callBack;
    registCallBack.Add(data);
    callbackHandler.RegisterCallback(target, eventType, callBack);
  }

  void _ShowEnableEffect()
  {
    if (actor == null || !_CanShow())
      return;

    _SetTarget();

    if (target == null)
      return;

    if (startEffect != null)
    {
      target.effectManager.CreateEffect(effectPositionType, startEffect);
    }

    // Drops records from an earlier enable before this enable registers again.
    _ClearCallbacks();
    if ( updateEffect != null )
    {
      // A stance condition subscribes to all three stance events. This way a change away from the
      // wanted stance also reaches _CheckUpdateCondition and despawns the effect.
      if (_IsShooterState())
      {
        _RegistCallback(target, BATTLE_EVENT_TYPE.SHOOTER_CROUCH, _CallBackEventFunction);
        _RegistCallback(target, BATTLE_EVENT_TYPE.SHOOTER_STAND, _CallBackEventFunction);
        _RegistCallback(target, BATTLE_EVENT_TYPE.SHOOTER_BUSY, _CallBackEventFunction);
      }
      else
      {
        _RegistCallback(target, effetConditionType, _CallBackEventFunction);
      }
    }
  }
  
  void _CallBackEventFunction(object value)
  {
    if (actor == null && !_CanShow())
      return;

    // An event that fails the condition removes the live update effects instead of being ignored.
    if (!_CheckUpdateCondition(value))
    {
      _DeactivateUpdateEffects();
      return;
    }

    _SetTarget();
    
    if( target != null && updateEffect != null )
    {
      List<mfObjectPoolElement> effects = target.effectManager.CreateEffect(effectPositionType, updateEffect);

      // An empty result is only logged; the effect manager returned nothing for this position
      // type.
      if (effects.Count == 0)
      {
        MafiaDebug.Debug.Log("Cant find Effect Postion!!! ");
      }

      for (int i = 0; i < effects.Count; i++)
      {
        // Instances accumulate, so each passing event adds more. They are removed only by a
        // failing event or by disable.
        updateEffecs.Add(effects[i]);
      }
    }
  }

  bool _IsShooterState()
  {
    if (effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_CROUCH || effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_STAND || effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_BUSY)
      return true;
    return false;
  }

  bool _CheckUpdateCondition(object data)
  {
    // Stance events carry 1 for standing, 0 for crouching and values in between for busy. For
    // example, 0.5 passes SHOOTER_BUSY but fails SHOOTER_STAND. Any other condition type accepts
    // every value.
    float value = Convert.ToSingle(data);

    if (_IsShooterState())
    {
      if (value == 1.0f && effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_STAND ||
          value == 0.0f && effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_CROUCH ||
          value > 0.0f && value < 1.0f && effetConditionType == BATTLE_EVENT_TYPE.SHOOTER_BUSY)
        return true;

      return false;
    }

    return true;
  }

  bool _CanShow()
  {
    bool ret = false;

    // ME shows only when the actor's shooter belongs to the controlled player, and OTHER only when
    // it does not. Any other value always shows.
    if( effetTargetType == BATTLE_EFFECT_CONTROLLED_TYPE.ME )
    {
      Shooter shooter = BattleObject.GetShooter(actor);
      if (shooter.player.playerInfo.playerData.controlledTarget)
        ret = true;
    }
    else if( effetTargetType == BATTLE_EFFECT_CONTROLLED_TYPE.OTHER )
    {
      Shooter shooter = BattleObject.GetShooter(actor);
      if (!shooter.player.playerInfo.playerData.controlledTarget)
        ret = true;
    }
    else
    {
      ret = true;
    }

    return ret;
  }

  /// <summary>
  /// Maps the actor's object type and effectTargetType to target. OBJ actors always target
  /// themselves.
  /// </summary>
  void _SetTarget()
  {
    // gun and unit are looked up for every actor, but each is read only by the branches below that
    // need it.
    BattleObject baseTarget = null;
    GunBase gun = BattleObject.GetGun(actor);
    Unit unit = BattleObject.GetUnit(actor);

    switch (actor.GetBattleObjectType())
    {
    case BATTLE_OBJECT_TYPE.OBJ:

      baseTarget = actor;
      target = baseTarget;

      break;
      
    case BATTLE_OBJECT_TYPE.GUN:

      switch( effectTargetType )
      {
      case BATTLE_EFFECT_TARGET_TYPE.GUN:
        target = actor;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.SHOOTER:
        // For a gun actor, SHOOTER means the Unit that BattleObject.GetUnit finds for the actor,
        // not the player's main shooter.
        target = unit;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.DRIVER:
        ShooterBase shooter = unit.player.GetMainDriver();
        
        target = shooter;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.CAR:
      	MafiaCar car = unit.player.GetCar();
      	
      	target = car;
        break;
      default:
        target = actor;
        break;
      }

      break;
      
    case BATTLE_OBJECT_TYPE.SHOOTER:

      switch( effectTargetType )
      {
      case BATTLE_EFFECT_TARGET_TYPE.GUN:
        // A shooter actor's GUN target is whichever gun is selected at the moment of the call.
        ShooterBase user = unit as ShooterBase;
        BattleGunManager gunManager = user.gunManager;
        
        target = gunManager.selectedGun;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.SHOOTER:
        target = unit;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.DRIVER:
        ShooterBase shooter = unit.player.GetMainDriver();
        
        target = shooter;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.CAR:
      	MafiaCar car = unit.player.GetCar();
      	
      	target = car;
        break;
      default:
        target = actor;
        break;
      }

      break;
      
    default:

      // Other object types take the gun from BattleObject.GetGun and use the player's main shooter
      // rather than the actor.
      switch( effectTargetType )
      {
      case BATTLE_EFFECT_TARGET_TYPE.GUN:
        target = gun;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.SHOOTER:
        ShooterBase shooter = unit.player.GetMainShooter();
        
        target = shooter;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.DRIVER:
        ShooterBase _shooter = unit.player.GetMainDriver();
        
        target = _shooter;
        break;
      case BATTLE_EFFECT_TARGET_TYPE.CAR:
      	MafiaCar car = unit.player.GetCar();

        target = car;
        break;
      default:
        // An unlisted effectTargetType falls back to the actor itself.
        target = actor;
        break;
      }

      break;
    }
  }
}
