/*
 * Passes an animation-end call to the assigned callback, if there is one.
 */
using UnityEngine;

public class LeagueMarkAnimator : MonoBehaviour
{
	public System.Action animationEndCallback;
	public void AnimationEnd()
	{
		if (animationEndCallback != null) //콜백 있을 시
			animationEndCallback();
	}
}
