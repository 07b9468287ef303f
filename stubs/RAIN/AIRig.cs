// Stand-in for RAIN AI (RAIN.Core): AIRig, the component that holds an AI.
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		[SerializeField]
		private AI ai = new AI();

		public AI AI
		{
			get { return ai; }
		}

		// The body is the rig's own GameObject unless one has been set.
		private void Awake()
		{
			if (AI.Body == null)
				AI.Body = gameObject;
		}
	}
}
