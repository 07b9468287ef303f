/*
 * Base component for skill fire actions. It holds the owning mfSkillBase, and its virtual Fire
 * does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class SkillFireActionBase : MonoBehaviour
{
    protected mfSkillBase _OwnerSkill;

    public virtual void Fire()
    {

    }

}
