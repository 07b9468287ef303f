/*
 * Holds one status-effect action and its optional behaviour on a GameObject and ties their
 * lifecycle to the object's enabled state. CreateSEAction builds the action for the data's
 * function type against the matching part of actor. OnDisable ends a running action and exits the
 * behaviour, OnEnable restarts what was exited, and UpdateFrame steps both each frame unless
 * activate is false. ForceUpdate lets a caller run the action's update early, and the next
 * UpdateFrame then skips the action once so it is not stepped twice.
 */
using UnityEngine;

public class mfStatusEffectAction : MonoBehaviour 
{
    public mfStatusEffectBase OwnerstatusEffect;
    public sSEActionInfo SEActionInfo;
    public mfSEActionBehaviourBase behaviour;
    public BattleObject actor;
    public mfSEActionBase action;
    
    bool ForceUpdated;
    public bool activate = true;

    /// <summary>
    /// Rebuilds the action from its current data; while running, the old action is ended first and
    /// the new one started, so effects are undone before being reapplied.
    /// </summary>
    public void UpdateActionValue()
    {
        if (action == null)
        {
            return;
        }

        bool running = isActiveAndEnabled;
        if (running)
        {
            action.End();
        }

        CreateSEAction(OwnerstatusEffect, action.data);

        if (running)
        {
            action.Start();
        }
    }

    public void SetActive(bool value)
    {
        activate = value;
        gameObject.SetActive(activate);
    }

    public void OnDisable()
    {
        if(action != null)
        {
            if (action.state == mfSEActionBase.STATE.ENTER || action.state == mfSEActionBase.STATE.UPDATE)
            {
                // State is set to EXIT before End so OnEnable can tell the action needs
                // restarting.
                action.state = mfSEActionBase.STATE.EXIT;
                action.End();
            }
        }
        if (behaviour != null && behaviour.state == mfSEActionBehaviourBase.STATE.ENTER || behaviour != null && behaviour.state == mfSEActionBehaviourBase.STATE.UPDATE)
        {
            behaviour.OnExit();
        }
    }
    public void OnEnable()
    {
        if (action != null && action.state == mfSEActionBase.STATE.EXIT)
        {
            action.Start();
        }
        if (behaviour != null && behaviour.state == mfSEActionBehaviourBase.STATE.EXIT)
        {
            behaviour.OnEnter();
            // Moved to UPDATE so UpdateFrame starts stepping the behaviour.
            behaviour.state = mfSEActionBehaviourBase.STATE.UPDATE;
        }
    }

    public void UpdateFrame(float dt)
    {
        if (activate == false)
        {
            return;
        }
        if (action != null && ForceUpdated == false)
        {
            if (action.state == mfSEActionBase.STATE.ENTER || action.state == mfSEActionBase.STATE.UPDATE)
            {
                action.Update(dt);
            }
        }

        // Reset each frame, so a ForceUpdate skips only the next action update.
        ForceUpdated = false;
        if (behaviour != null && behaviour.state == mfSEActionBehaviourBase.STATE.UPDATE)
        {
            behaviour.OnUpdate(dt);
        }
    }

    public void ForceUpdate()
    {
        if (action == null)
        {
            return;
        }
        ForceUpdated = true;
        if (action.state == mfSEActionBase.STATE.ENTER || action.state == mfSEActionBase.STATE.UPDATE)
        {
            action.Update(Time.deltaTime);
        }
    }

    public void CreateSEAction(mfStatusEffectBase owner, sSEActionInfo actionData)
    {
        // Function types not listed leave the current action unchanged.
        switch (actionData.actionFuntionType)
        {
            case MAFIA.StatusEffectActionFuntionType.ADD_GUN_STAT:
                {
                    action = mfSEAction_ChangeGunStat.Create(owner, actionData, BattleObject.GetGun(actor) as BulletGun);
                }
                break;
            case MAFIA.StatusEffectActionFuntionType.ADD_BULLET_STAT:
                {
                    action = mfSEAction_ChangeBulletStat.Create(owner, actionData, BattleObject.GetGun(actor));
                }
                break;
            case MAFIA.StatusEffectActionFuntionType.TICK_DAMAGE:
                {
                    action = mfSEAction_TickDamage.Create(owner, actionData);
                }
                break;
            case MAFIA.StatusEffectActionFuntionType.ADD_CAR_STAT:
                {
                    action = mfSEAction_ChangeCarStat.Create(owner, actionData, BattleObject.GetCar(actor));
                }
                break;
            case MAFIA.StatusEffectActionFuntionType.ADD_SHOOTER_STAT:
            {
                action = mfSEAction_ChangeShooterStat.Create(owner, actionData, BattleObject.GetShooter(actor));
            }
            break;
            case MAFIA.StatusEffectActionFuntionType.UTILITY:
                {
                    action = mfSEAction_Utility.Create(owner, actionData, actor);
                }
                break;
        }
    }

    public void Overlap()
    {
        if (behaviour != null)
        {
            behaviour.Overlap();
        }
    }
}
