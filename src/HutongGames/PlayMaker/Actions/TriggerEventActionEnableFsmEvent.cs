/*
 * Sets the path manager's enableFsmEvent flag to enable when a path manager exists, then finishes
 * at once.
 */
using UnityEngine;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionEnableFsmEvent : FsmStateAction
	{                      
		public bool enable = true;

		public override void OnEnter()
		{
			if(Singleton<PathManagerGetter>.Instance.pathManager != null)
				Singleton<PathManagerGetter>.Instance.pathManager.enableFsmEvent = enable;

			Finish();
		}
	}
}
