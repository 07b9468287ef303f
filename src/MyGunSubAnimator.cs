using UnityEngine;

/// <summary>
/// A second animator on a gun (a moving part of its own) that gets the same triggers as the
/// gun's MyGunAnimator.
/// </summary>
public class MyGunSubAnimator : MonoBehaviour
{
	public Animator animator = null;

	protected int trigShoot;
	protected int trigReload;
	protected int trigReloadLoopEnd;
	protected int trigSwapOut;

	void Awake()
	{
		trigShoot = Animator.StringToHash("TrigShot");
		trigReload = Animator.StringToHash("TrigReload");
		trigReloadLoopEnd = Animator.StringToHash("TrigReloadLoopEnd");
		trigSwapOut = Animator.StringToHash("TrigSwapOut");

		if (null == animator)
			animator = GetComponent<Animator>();
	}

	public void Fire()
	{
		_SetTrigger(trigShoot);
	}

	public void Reload()
	{
		_SetTrigger(trigReload);
	}

	public void ReloadLoopEnd()
	{
		_SetTrigger(trigReloadLoopEnd);
	}

	public void SwapOut()
	{
		_SetTrigger(trigSwapOut);
	}

	void _SetTrigger(int trigger)
	{
		if (null != animator)
			animator.SetTrigger(trigger);
	}
}
