/*
 * Base for item-use conditions. It holds the owning unit, offers an overridable per-frame Update,
 * and has an IsCanUse test that returns false unless overridden.
 */
using UnityEngine;

public class ItemConditionBase
{
    public Unit Onwer;
    public ItemConditionBase()
    {
    }

    public void SetOwner(Unit ownerUnit)
    {
        Onwer = ownerUnit;
    }

    public virtual void Update(float dt)
    {

    }

    public virtual bool IsCanUse()
    {
        return false;
    }
}
