// Stand-in for RAIN AI (RAIN.Animation): RAINAnimator, the base of an AI's animator.
using System.Collections.Generic;

namespace RAIN.Animation
{
	public abstract class RAINAnimator
	{
		public abstract List<string> GetStates();

		public abstract bool IsStatePlaying(string aStateName);

		public abstract bool StartState(string aStateName);

		public abstract bool StopState(string aStateName);

		public abstract void UpdateAnimation();

		public abstract void UpdateIK(int aLayerIndex);
	}
}
