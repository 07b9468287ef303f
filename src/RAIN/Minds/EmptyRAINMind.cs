/*
 * RAIN mind whose Think step does nothing, so no decisions are made.
 */
using UnityEngine;
using RAIN.Serialization;

namespace RAIN.Minds
{
	[RAINSerializableClass]
	public class EmptyRAINMind : RAINMind
	{
		public EmptyRAINMind()
		{
		}

		public override void Think()
		{
		}
	}

}
