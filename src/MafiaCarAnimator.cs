/*
 * Drives a car Animator through parameter hashes cached in parameterNameSet. Awake fills in the
 * hashes for three known names and adds any that are missing. The Play methods look up a hash by
 * name. An animation event calls ExplosionCallbackFromAnimation, which forwards to
 * explosionCallback.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CarAnimationNameSet
{
	/// <summary>
	/// Hidden because Awake computes it from name.
	/// </summary>
	[HideInInspector]
	public int hash;
	public string name;
}

public class MafiaCarAnimator : MonoBehaviour 
{
    public Animator animator;
    public Transform rootBone;
    
    public List<CarAnimationNameSet> parameterNameSet;

    public System.Action explosionCallback;
    
    #region UNITY CALLBACK
    public void Awake()
    {
		_SetHash("TrigShaking");
        _SetHash("TrigDeath");
		_SetHash("FloatDeath");
    }
	#endregion
	
	/// <summary>
	/// Updates the hash of the matching entry or appends a new one; when the list is null, no hash
	/// is stored.
	/// </summary>
	void _SetHash(string paramName)
	{
		if (parameterNameSet != null)
		{
			CarAnimationNameSet exist = parameterNameSet.Find(p => p.name == paramName);
			if (exist != null)
			{
				exist.hash = Animator.StringToHash(paramName);
			}
			else
			{
				exist = new CarAnimationNameSet();
				exist.name = paramName;
				exist.hash = Animator.StringToHash(paramName);
				parameterNameSet.Add(exist);
			}
		}
	}
	
	/// <summary>
	/// Returns -1 when the list is null or the name is absent, and that -1 is still passed on to
	/// the Animator.
	/// </summary>
	int _GetHash(string paramName)
	{
		if (parameterNameSet != null)
		{
			CarAnimationNameSet exist = parameterNameSet.Find(p=>p.name == paramName);
			if (exist != null)
			{
				return exist.hash;
			}
		}
		return -1;
	}
	
	
	#region PUBLIC METHODS
    public void PlayShaking()
    {
        if (null != animator)
        {
            animator.SetTrigger(_GetHash("TrigShaking"));
        }
    }
	public void PlayFlickFlack(float rand)
	{
		if (null != animator)
		{
			// The float is set before the trigger fires, so the death animation sees this rand
			// value.
			animator.SetFloat(_GetHash("FloatDeath"), rand);
			animator.SetTrigger(_GetHash("TrigDeath"));
		}
	}
	
	public void ExplosionCallbackFromAnimation()
    {
        if (explosionCallback != null)
		{
			explosionCallback();
		}
	}

	/// <summary>
	/// Any name works, but a name not found in parameterNameSet resolves to -1.
	/// </summary>
	public void PlayAnimationByTrigger(string paramTriggerName)
	{
        if (null != animator)
        {
            animator.SetTrigger(_GetHash(paramTriggerName));
        }
	}
	#endregion
}
