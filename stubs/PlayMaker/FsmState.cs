// Stand-in for PlayMaker (HutongGames.PlayMaker): a state of an Fsm, its actions and its transitions.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmState
	{
		[field: SerializeField]
		public string Name { get; set; }

		[field: SerializeField]
		public FsmStateAction[] Actions { get; set; } = new FsmStateAction[0];

		[field: SerializeField]
		public FsmTransition[] Transitions { get; set; } = new FsmTransition[0];
	}

	[Serializable]
	public class FsmTransition
	{
		[field: SerializeField]
		public FsmEvent FsmEvent { get; set; }

		[field: SerializeField]
		public string ToState { get; set; }
	}
}
