/*
 * Sends changedEvent when the FSM's activator GameObject has a MAFIA.Player whose localUser flag
 * equals isLocalPlayer, then finishes. An empty activator variable makes GetComponent throw.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionCheckLocalPlayer : FsmStateAction
	{
		public bool isLocalPlayer = false;

		public FsmEvent changedEvent;          

		public override void Reset()
		{
			changedEvent = null;
		}

		public override void OnEnter()
		{
			FsmGameObject fObj = Fsm.Variables.GetFsmGameObject("activator");
			MAFIA.Player player = fObj.Value.GetComponent<MAFIA.Player>();

			if(player != null && player.playerInfo.playerData.localUser == isLocalPlayer)
				Fsm.Event(changedEvent);

			Finish();
		}
	}
}
