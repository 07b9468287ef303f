using UnityEngine;

/// <summary>
/// The tutorial's aim arrow; OnReset plays its tweens again from the start.
/// </summary>
public class AimControlGuide : MonoBehaviour
{
	public void OnReset()
	{
		UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
		for (int i = 0; i < tweens.Length; ++i)
		{
			tweens[i].enabled = true;
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
