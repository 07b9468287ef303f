/*
 * On state entry, tells the PVPVictoryUI on the assigned object to show its performance icon;
 * nothing happens when that component is missing.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
[ActionCategory("Game Result UI")]
public class PerformanceStartAction : FsmStateAction
{
	public FsmGameObject	pvpVictoryUIObject;
	
	public PerformanceStartAction()
	{
	}

	public override void OnEnter()
	{
		global::PVPVictoryUI result_ui = pvpVictoryUIObject.Value.GetComponent<global::PVPVictoryUI>();
		if( null != result_ui )
		{
			result_ui.ShowPerformanceIcon();
		}
	}
}
}
