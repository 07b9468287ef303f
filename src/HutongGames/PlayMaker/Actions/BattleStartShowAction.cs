/*
 * On state entry, starts the victory UI's start count and later fires an FSM event picked by the
 * count passed to its callback.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
[ActionCategory("Game Result UI")]
public class BattleStartShowAction : FsmStateAction
{
	public FsmGameObject	pvpVictoryUIObject;
	public FsmEvent[]		nextEvents;
	
	public BattleStartShowAction()
	{
	}

	public override void OnEnter()
	{
		global::PVPVictoryUI result_ui = pvpVictoryUIObject.Value.GetComponent<global::PVPVictoryUI>();
		if( null != result_ui )
		{
			result_ui.ShowStartCount( EndPerformanceIcon );
		}
	}

	private void EndPerformanceIcon( int count )
	{
		// Count is 1-based: count 1 fires nextEvents[0].
		Fsm.Event( nextEvents[ (count - 1) ] );
	}
}
}
