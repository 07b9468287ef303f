/*
 * Plays closing tweens before AutoDeactivate, a required sibling component, takes over. OnEnable
 * rewinds and stops the tweens and disables AutoDeactivate, and ReserveDeactivate restarts them
 * and re-enables it.
 */
using UnityEngine;

public class DeactivateWithTweenAnimation : MonoBehaviour
{
	public UITweener[] deactivateAnim;

	private void OnEnable()
	{
		GetComponent<AutoDeactivate>().enabled = false;

		// Disable deactivate anim for prevent wrong animation
		foreach(UITweener tw in deactivateAnim)
		{
			tw.enabled = false;
			tw.ResetToBeginning();
		}
	}

	private void ReserveDeactivate()
	{
		// Play deactivate anim
		foreach(UITweener tw in deactivateAnim)
		{
			tw.enabled = true;
			tw.ResetToBeginning();
			// SendMessage reaches every script on the tween's GameObject, so the first frame is
			// applied now.
			tw.SendMessage("Update");
		}

		GetComponent<AutoDeactivate>().enabled = true;
	}
}
