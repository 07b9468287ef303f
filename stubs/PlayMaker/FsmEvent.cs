// Stand-in for PlayMaker (HutongGames.PlayMaker): a named event that moves an Fsm along a transition.
using System;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmEvent
	{
		public FsmEvent(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
