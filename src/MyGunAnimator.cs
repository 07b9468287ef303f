/*
 * Sends each gun action (fire, reload, reload loop end, swap out) as a trigger to an Animator and
 * repeats it on an optional sub-animator. Either one may be null, and a null one is skipped.
 */
using UnityEngine;

public class MyGunAnimator : MonoBehaviour
{
	public GameObject	muzzle;

	public Animator		animator = null;
	public MyGunSubAnimator subAnimator = null;

	protected int		trigShoot;
	protected int		trigReload;
	protected int		trigReloadLoopEnd;
	protected int		trigSwapOut;

	/// <summary>
	/// Trigger names are hashed once here, so Awake must run before any action is called, and an
	/// override must call the base version.
	/// </summary>
	public virtual void Awake()
	{
		trigShoot = Animator.StringToHash("TrigShot");
		trigReload = Animator.StringToHash("TrigReload");
		trigReloadLoopEnd = Animator.StringToHash("TrigReloadLoopEnd");
		trigSwapOut = Animator.StringToHash("TrigSwapOut");
	}

	public void Fire()
	{
		if(null != this.animator)
		{
			this.animator.SetTrigger(trigShoot);
		}

		if( null != this.subAnimator )
		{
			this.subAnimator.Fire();
		}
	}

	public void Reload()
	{
		if(null != this.animator)
		{
			this.animator.SetTrigger(trigReload);
		}
		
		if( null != this.subAnimator )
		{
			this.subAnimator.Reload();
		}
	}

	public void ReloadLoopEnd()
	{
		if(null != this.animator)
		{
			this.animator.SetTrigger(trigReloadLoopEnd);
		}
		
		if( null != this.subAnimator )
		{
			this.subAnimator.ReloadLoopEnd();
		}
	}

	public void SwapOut()
	{
		if(null != this.animator)
		{
			this.animator.SetTrigger(trigSwapOut);
		}
		
		if( null != this.subAnimator )
		{
			this.subAnimator.SwapOut();
		}
	}
}
