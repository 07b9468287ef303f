using UnityEngine;
using RAIN.Action;
using RAIN.Core;
using RAIN.Motion;
using RAIN.Navigation;
using RAIN.Memory;
using RAIN.Animation;
using RAIN.Serialization;

namespace RAIN.Minds
{
	/// <summary>
	/// Placeholder mind whose Think does nothing.
	/// </summary>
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
