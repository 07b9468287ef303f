/*
 * Base for status-effect action behaviours that form a chain through link. Setting OwnerSE, and
 * each OnEnter, OnUpdate or OnExit call, updates this node and is then passed on down the chain. A
 * disabled node returns at once, so it neither changes state nor forwards to its link.
 */
using UnityEngine;
using MAFIA;

public class mfSEActionBehaviourBase : MonoBehaviour
{
    [HideInInspector]
    public SKILL_CONTROLLER_TYPE controllerType;
    [HideInInspector]
    protected mfStatusEffectBase _OwnerSE;
    public mfSEActionBehaviourBase link = null;

    public bool Enable = true;

    [HideInInspector]
    public STATE state = STATE.EXIT;
    public enum STATE
    {
        ENTER = 0x0,
        UPDATE,
        EXIT
    }
    /// <summary>
    /// Write-only; subclasses read _OwnerSE instead. Setting it also sets every behaviour further
    /// down the chain.
    /// </summary>
    public mfStatusEffectBase OwnerSE
    {
        set
        {
            _OwnerSE = value;
            if(link != null)
            {
                link.OwnerSE = _OwnerSE;
            }
        }
    }

    void _InitData()
    {
        state = STATE.EXIT;
    }

    public virtual void OnEnter()
    {
        if (!Enable) return;

        state = STATE.ENTER;
        // Read at enter and checked by subclasses before sending, so OwnerSE must be set before
        // OnEnter.
        controllerType = _OwnerSE.OwnerSEHolder.OwnerPlayer.skillManager.controllerType;

        if (link != null)
        {
            link.OnEnter();
        }
    }
    public virtual void OnUpdate(float dt)
    {
        if (!Enable) return;

        state = STATE.UPDATE;

        if (link != null)
        {
            link.OnUpdate(dt);
        }
    }
    public virtual void OnExit()
    {
        if (!Enable) return;

        state = STATE.EXIT;

        if (link != null)
        {
            link.OnExit();
        }
    }

    /// <summary>
    /// Resolves a slot to a concrete status effect id in the context of the owning effect.
    /// </summary>
    protected int _GetNextSEId(NEXT_SE_SLOT slot)
    {
        return mfStatusEffectBase.GetNextSEId(slot, _OwnerSE);
    }

    public virtual void Overlap()
    {

    }
}
