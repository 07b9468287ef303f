/*
 * Connects an effect callback to the source that raises a battle event. Reload, fire and hit
 * events go to a gun's event handler. Every other event type has no source here, so the callback
 * is invoked once at registration with 0. Only the handler from the latest registration is kept,
 * and both unregister methods act through it.
 */
using System;
using UnityEngine;
using MAFIA;

public class mfEffectEventCallbackHandler
{
  public BattleObject actor                 = null;
  public BATTLE_EVENT_TYPE eventType;
  
  public Action<object> callback            = null;

  FunctionHandler<BATTLE_EVENT_TYPE, object> handler = null;
  
  public void UnregisterCallbackAll()
  {
    if( handler != null )
      handler.EraseAll();
  }

  public void UnregisterCallback( BATTLE_EVENT_TYPE eventType, Action<object> callbackFuntion )
  {
    if (handler != null)
      handler.EraseEvent(eventType, callbackFuntion);
  }

  public void RegisterCallback(BattleObject actorObject, BATTLE_EVENT_TYPE battleEventType, Action<object> callbackFunction)
  {
    actor = actorObject;
    eventType = battleEventType;
    callback = callbackFunction;

    // For example, FIRE on a shooter actor resolves to the selected gun's handler. SHOOTER_STAND
    // resolves to null, so the callback runs immediately with 0.
    handler = _GetEventCallbackHandler(eventType);
    
    if ( handler != null)
      handler.AddEvent(eventType, callback);
    else if( callback != null)
      callback(0.0f);
  }
  
  FunctionHandler<BATTLE_EVENT_TYPE, object> _GetEventCallbackHandler(BATTLE_EVENT_TYPE battleEventType)
  {
    FunctionHandler<BATTLE_EVENT_TYPE, object> ret = null;

    switch( eventType )
    {
    // Gun start events are given no source, so they also fall through to the immediate call with
    // 0.
    case BATTLE_EVENT_TYPE.GUN_EVENT_START:
      ret = null;
      break;
      
    case BATTLE_EVENT_TYPE.RELOAD:
    case BATTLE_EVENT_TYPE.FIRE:
    case BATTLE_EVENT_TYPE.HIT_ALL:
    case BATTLE_EVENT_TYPE.HIT_CAR:
    case BATTLE_EVENT_TYPE.HIT_SHOOTER:
      
      // A gun actor uses its own handler and a shooter actor uses its selected gun's handler. Any
      // other Unit uses its player's main shooter's selected gun; an actor that is not a Unit gets
      // null.
      if (actor.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
      {
        GunBase gun = actor as GunBase;

        ret = gun.eventCallbackHandler;
      }
      else if (actor.GetBattleObjectType() == BATTLE_OBJECT_TYPE.SHOOTER)
      {
        ShooterBase shooter = actor as ShooterBase;
        GunBase selectedGun = shooter.gunManager.selectedGun;

        ret = selectedGun.eventCallbackHandler;
      }
      else
      {
        Unit unit = actor as Unit;

        if( unit != null )
        {
          GunBase selectedGun = unit.player.GetMainShooter().gunManager.selectedGun;

          ret = selectedGun.eventCallbackHandler;
        }
      }      

      break;

    default:
      break;
    }

    return ret;
  }
}
