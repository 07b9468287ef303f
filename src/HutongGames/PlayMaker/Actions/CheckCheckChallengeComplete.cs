/*
 * PlayMaker action that, on state entry, calls CheckChallengeComplete on elementUI's
 * ReadyForChallengeUIElement when present.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	public class CheckCheckChallengeComplete : FsmStateAction
	{
		public FsmGameObject elementUI;

		public CheckCheckChallengeComplete()
		{
		}

		public override void OnEnter()
		{
			ReadyForChallengeUIElement element = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if(null != element)
			{
				element.CheckChallengeComplete();
			}
		}
	}
}
