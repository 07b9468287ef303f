/*
 * Sets the activator player's runner pathIndex to subPath's integer value, then finishes.
 * Activators without a MAFIA.Player are left unchanged.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionSetSubPath : FsmStateAction
	{                      
		[RequiredField]
		public SubPath subPath;           

		public override void OnEnter()
		{
			FsmGameObject fObj = Fsm.Variables.GetFsmGameObject("activator");
			MAFIA.Player player = fObj.Value.GetComponent<MAFIA.Player>();

			if(player != null)
				player.tracker.runner.pathIndex = (int)subPath;

			Finish();
		}
	}
}
