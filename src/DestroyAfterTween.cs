/*
 * Coroutine that plays each tween in reverse, waits for the longest tween duration and then
 * destroys the object. For durations 0.3 and 0.5 it waits 0.5, and an empty array waits 0.
 */
using System.Collections; 
using UnityEngine;

public class DestroyAfterTween : MonoBehaviour
{
	public UITweener[] tweens;


	public IEnumerator Destroy()
	{
		float t = 0f;
		foreach (UITweener tween in tweens)
		{
			tween.PlayReverse();
			t = Mathf.Max(t, tween.duration);
		}

		yield return new WaitForSeconds(t);

		Destroy(gameObject);
	}
}
