/*
 * On entering, moves every in-game player to the track zone whose numeric value is the negation of
 * its current one, over time. It then finishes after ten seconds of scaled game time.
 */
using UnityEngine;
using System.Collections;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionChangePosition : FsmStateAction
	{
		public float time = 0.0f;
		
		Coroutine corutine;
		float waitTime = 10.0f;
		public override void OnEnter()
		{
			Singleton<BattlePlayerManager>.Instance.RunFunctionInGamePlayers((player) =>
			{
				if(player != null)
				{
					// Negating mirrors the zone: a zone with value 1 maps to the one with value
					// -1, and 0 stays 0.
					MAFIA.TRACK_POSITION_ZONE zone = (MAFIA.TRACK_POSITION_ZONE)((int)player.tracker.runner.trackPosZone.nowZone * -1);
					player.tracker.runner.MoveToTrackPosition(zone, time);
				}
			});

			if(corutine != null)
				StopCoroutine(corutine);
			
			corutine = StartCoroutine(_ChangeZone());
		}

		IEnumerator _ChangeZone()
		{
			float nowTime = Time.time;
			float targetTime = nowTime + waitTime;

			while(nowTime < targetTime)
			{
				nowTime += Time.deltaTime;
				yield return null;
			}

			Finish();
		}
	}
}
