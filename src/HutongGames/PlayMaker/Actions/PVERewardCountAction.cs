/*
 * PlayMaker action that asks the PVEVictoryUI on UIObject to send its reward count, firing
 * gotRewardEvent on true and noRewardEvent on false; without that component no event is fired.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Result UI")]
	public class PVERewardCountAction : FsmStateAction 
	{
		public FsmGameObject UIObject = null;
		public FsmEvent noRewardEvent;
		public FsmEvent gotRewardEvent;

		public override void OnEnter()
		{
			PVEVictoryUI pveVictory = UIObject.Value.GetComponent<PVEVictoryUI>();

			if(null != pveVictory)
			{
				if(pveVictory.SendRewardCount())
				{
					Fsm.Event(gotRewardEvent);
				}
				else
				{
					Fsm.Event(noRewardEvent);
				}
			}
		}
	}
}
