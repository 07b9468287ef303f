// Stand-in for PlayMaker (HutongGames.PlayMaker): the Fsm variable types.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public abstract class NamedVariable
	{
		public string Name { get; set; }
	}

	[Serializable]
	public class FsmFloat : NamedVariable
	{
		public float Value { get; set; }

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	[Serializable]
	public class FsmInt : NamedVariable
	{
		public int Value { get; set; }
	}

	[Serializable]
	public class FsmBool : NamedVariable
	{
		public bool Value { get; set; }

		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}

	[Serializable]
	public class FsmString : NamedVariable
	{
		public string Value { get; set; }
	}

	[Serializable]
	public class FsmGameObject : NamedVariable
	{
		public GameObject Value { get; set; }
	}

	[Serializable]
	public class FsmVector3 : NamedVariable
	{
		public Vector3 Value { get; set; }

		public static implicit operator FsmVector3(Vector3 value)
		{
			return new FsmVector3 { Value = value };
		}
	}

	[Serializable]
	public class FsmAnimationCurve
	{
		public AnimationCurve curve;
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject
	}

	// Names the FSM's own GameObject, or the one in GameObject when OwnerOption says so.
	[Serializable]
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption { get; set; }

		public FsmGameObject GameObject { get; set; }
	}
}
