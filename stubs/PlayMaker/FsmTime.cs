// Stand-in for PlayMaker (HutongGames.PlayMaker): FsmTime, real time for actions.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public static class FsmTime
	{
		public static float RealtimeSinceStartup
		{
			get { return Time.realtimeSinceStartup; }
		}
	}
}
