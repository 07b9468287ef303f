// Stand-in for RAIN AI (RAIN.Core): AI, the body and working memory a behaviour tree acts on.
using System;
using RAIN.Memory;
using UnityEngine;

namespace RAIN.Core
{
	[Serializable]
	public class AI
	{
		[field: SerializeField]
		public GameObject Body { get; set; }

		public RAINMemory WorkingMemory { get; } = new BasicMemory();

		public float DeltaTime
		{
			get { return Time.deltaTime; }
		}
	}
}
