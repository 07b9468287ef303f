// Stand-in for PlayMaker (HutongGames.PlayMaker): a state of an Fsm, its actions and its transitions.
using System;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmState
	{
		public string Name { get; set; }

		public FsmStateAction[] Actions { get; set; } = new FsmStateAction[0];

		public FsmTransition[] Transitions { get; set; } = new FsmTransition[0];
	}

	[Serializable]
	public class FsmTransition
	{
		public FsmEvent FsmEvent { get; set; }

		public string ToState { get; set; }
	}
}
