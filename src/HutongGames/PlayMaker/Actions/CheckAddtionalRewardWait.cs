/*
 * PlayMaker action that asks the ReadyForChallengeUIElement on elementUI whether an additional
 * reward is waiting, then fires haveReward or noReward.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class CheckAddtionalRewardWait : FsmStateAction
	{
	
		public FsmGameObject elementUI;
		public FsmEvent haveReward;
		public FsmEvent noReward;

		public CheckAddtionalRewardWait()
		{

		}

		public override void OnEnter()
		{
			ReadyForChallengeUIElement element = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			// Without the component, no event is fired.
			if(null != element)
			{
				if(element.CheckAdditionalReward())
				{
					Fsm.Event(haveReward);
				}
				else
				{
					Fsm.Event(noReward);
				}
			}
			
		}
	}
}
