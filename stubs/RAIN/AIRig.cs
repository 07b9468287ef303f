// Stand-in for RAIN AI (RAIN.Core): AIRig, the component that holds an AI.
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public AI AI { get; } = new AI();

		// The body is the rig's own GameObject unless one has been set.
		private void Awake()
		{
			if (AI.Body == null)
				AI.Body = gameObject;
		}
	}
}
