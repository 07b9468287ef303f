/*
 * PlayMaker action that, on state entry, resets the grid position of the ChallengeGauge on gaugeUI
 * when present.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	public class ResetPositionGrid : FsmStateAction
	{
		public FsmGameObject gaugeUI;
		
		public ResetPositionGrid()
		{
		}
		
		public override void OnEnter()
		{
			ChallengeGauge element = gaugeUI.Value.GetComponent<ChallengeGauge>();
			if(null != element)
			{
                element.grid.ResetPosition();
			}
		}
	}
}
