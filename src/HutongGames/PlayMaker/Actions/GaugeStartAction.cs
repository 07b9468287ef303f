/*
 * PlayMaker action that, on state entry, starts the league gauge animation on the LeaguePointUI of
 * the assigned object, if that component is present.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
[ActionCategory("Game Result UI")]
public class GaugeStartAction : FsmStateAction
{
	public FsmGameObject		leaguePointUIObject;

	public GaugeStartAction()
	{	
	}

	public override void OnEnter()
	{
		global::LeaguePointUI result_ui = leaguePointUIObject.Value.GetComponent<global::LeaguePointUI>();
		if( null != result_ui )
		{
			result_ui.StartLeagueGauge();
		}
	}
}
}
