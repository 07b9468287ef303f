/*
 * Works like iTweenAlphaTo, but on entering it sets the UIWidget's alpha and recorded start alpha
 * to from before the fade runs. Without a UIWidget, both stay untouched.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class iTweenAlphaFromTo : iTweenAlphaTo
	{
		public FsmFloat from;

		public override void OnEnter()
		{
			OnEnteriTween(gameObject);
			_alphaFunction = Util.GetEasingFunction(easeType);
			_enableUpdate = true;
			_startTime = Time.time;
			_widget = gameObject.GameObject.Value.GetComponent<UIWidget>();
			if(_widget != null)
			{
				float alpha = from.Value;
				_widget.alpha = alpha;
				_startAlpha = alpha;
			}
		}
	}
}
