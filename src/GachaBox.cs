/*
 * Plays a gacha box model's animations by firing Animator triggers. Awake finds the first Animator
 * among the children, inactive ones included, and caches the hash of each trigger name. The Play
 * methods therefore work only after Awake has run. StopAnimation fires the empty trigger.
 */
using UnityEngine;

public class GachaBox : MonoBehaviour 
{
	public float timeForOpen = 0f;
	public float timeForReopen = 0f;
	public float timeForOpenSkipRewardDelay = 0f;

	private Animator boxAnimator = null;
	private int trigOpen = -1;
	private int trigReopen = -1;
	private int trigIdle = -1;
	private int trigEmpty = -1;
	private int trigAppear = -1;
	private int trigDisappear = -1;
	private int trigSkip = -1;

	private void Awake()
	{
		boxAnimator = GetComponentInChildren<Animator>(true);
		trigOpen = Animator.StringToHash("TrigOpen");
		trigReopen = Animator.StringToHash("TrigReopen");
		trigIdle = Animator.StringToHash("TrigIdle");
		trigEmpty = Animator.StringToHash("TrigEmpty");
		trigAppear = Animator.StringToHash("TrigAppear");
		trigDisappear = Animator.StringToHash("TrigDisappear");
		trigSkip = Animator.StringToHash("TrigSkip");
	}

	public void StopAnimation()
	{
		boxAnimator.SetTrigger(trigEmpty);
	}

	public void PlayBoxIdle()
	{
		boxAnimator.SetTrigger(trigIdle);
	}
	public void PlayBoxOpen()
	{
		boxAnimator.SetTrigger(trigOpen);
	}
	public void PlayReopen()
	{
		boxAnimator.SetTrigger(trigReopen);
	}
	public void PlayAppear()
	{
		boxAnimator.SetTrigger(trigAppear);
	}
	public void PlayDisappear()
	{
		boxAnimator.SetTrigger(trigDisappear);
	}
	public void PlayAppearSkip()
	{
		boxAnimator.SetTrigger(trigSkip);
	}
	/// <summary>
	/// Hashes the given name on every call, for triggers that have no cached hash.
	/// </summary>
	public void PlayAnimation(string trigger)
	{
		boxAnimator.SetTrigger(trigger);
	}
}
