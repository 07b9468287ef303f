/*
 * Plays a fade clip on enable and switches to a looping clip on Next.
 */
using UnityEngine;

public class TutorialFadePopup : MonoBehaviour
{
	public Animation ani;

	public void OnEnable()
	{
		if (ani != null)
		{
			ani.Play("TutorialFadeAni");
		}
	}

	public void Next()
	{
		if (ani != null)
		{
			ani.Play("TutorialFadeLooping");
		}
	}
}
