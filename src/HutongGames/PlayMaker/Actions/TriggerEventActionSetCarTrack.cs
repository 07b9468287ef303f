/*
 * Moves the activator's MAFIA.Player runner to ChangeTrack over time, then finishes. An activator
 * without a Player component is skipped without error.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionSetCarTrack : FsmStateAction
	{                      
		[RequiredField]
		public MAFIA.TRACK_POSITION_ZONE ChangeTrack;

		public float time = 0.0f;

		public override void OnEnter()
		{
			FsmGameObject fObj = Fsm.Variables.GetFsmGameObject("activator");
			MAFIA.Player player = fObj.Value.GetComponent<MAFIA.Player>();

			if(player != null)
				player.tracker.runner.MoveToTrackPosition(ChangeTrack, time);

			Finish();
		}

	
	}
}
