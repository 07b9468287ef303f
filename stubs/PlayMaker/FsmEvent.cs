// Stand-in for PlayMaker (HutongGames.PlayMaker): a named event that moves an Fsm along a transition.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmEvent
	{
		public FsmEvent(string name)
		{
			Name = name;
		}

		[field: SerializeField]
		public string Name { get; private set; }
	}
}
