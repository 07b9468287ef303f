/*
 * Each time it is enabled, restarts every tween in its group from the beginning. It uses all child
 * tweens, inactive ones included, when includeAllChildren is set, and otherwise the assigned list
 * or the object's own tweens.
 */
using UnityEngine;

public class Reseter : MonoBehaviour {

	public UITweener[] tweens;
	public int tweenGroup;
	public bool includeAllChildren = true;

	void OnEnable()
	{
		if (includeAllChildren) { 
			tweens = GetComponentsInChildren<UITweener> (true);
		} else if (tweens == null || tweens.Length == 0) {
			tweens = GetComponents<UITweener> ();
		}

		if (tweens == null)
			return;

		for(int i = 0; i < tweens.Length; ++i)
		{
			if (tweens [i] == null)
				continue;
			
			if (tweens [i].tweenGroup != tweenGroup)
				continue;

			tweens [i].enabled = true;
			tweens[i].ResetToBeginning();
			tweens[i].SendMessage("Update", SendMessageOptions.DontRequireReceiver);
		}
	}
}
