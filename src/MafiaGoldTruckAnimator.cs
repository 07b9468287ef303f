using UnityEngine;

public class MafiaGoldTruckAnimator : MafiaCarAnimator 
{
    protected int trigDamage;
    protected int trigBreak;

    #region UNITY CALLBACK
    /// <summary>
    /// This hides the base Awake; Unity calls only this one, so it calls the base Awake to set the
    /// base hashes used by the inherited shaking and death calls.
    /// </summary>
    public void Awake()
    {
        base.Awake();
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
