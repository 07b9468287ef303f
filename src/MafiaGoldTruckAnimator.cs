using UnityEngine;

public class MafiaGoldTruckAnimator : MafiaCarAnimator 
{
    protected int trigDamage;
    protected int trigBreak;

    #region UNITY CALLBACK
    /// <summary>
    /// This hides the base Awake; Unity calls only this one, so the base hashes are never set and
    /// the inherited shaking and death calls send -1.
    /// </summary>
    public void Awake()
    {
        trigDamage = Animator.StringToHash("TrigDamage");
        trigBreak = Animator.StringToHash("TrigKnockBack");
    }
    #endregion
    
    #region PUBLIC METHODS
    public virtual void Damage()
    {
        if (null != animator)
        {
            animator.SetTrigger(trigDamage);
        }
    }
    public virtual void Idle()
    {
    }

    public virtual void Explosion()
    {
        if (null != animator)
        {
            animator.SetTrigger(trigBreak);
        }
    }
    #endregion
}
