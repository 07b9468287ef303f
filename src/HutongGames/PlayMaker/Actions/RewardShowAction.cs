/*
 * On state entry, has the PVPVictoryUI on the assigned object update its reward display; the call
 * is skipped when that component is absent.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
[ActionCategory("Game Result UI")]
public class RewardShowAction : FsmStateAction
{
	public FsmGameObject	pvpVictoryUIObject;
	
	public RewardShowAction()
	{
	}

	public override void OnEnter()
	{
		global::PVPVictoryUI result_ui = pvpVictoryUIObject.Value.GetComponent<global::PVPVictoryUI>();
		if( null != result_ui )
		{
			result_ui.UpdateReward();
		}
	}
}
}
