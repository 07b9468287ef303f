// Stand-in for PlayMaker (HutongGames.PlayMaker): the Fsm variable types.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public abstract class NamedVariable
	{
		[field: SerializeField]
		public string Name { get; set; }
	}

	[Serializable]
	public class FsmFloat : NamedVariable
	{
		[field: SerializeField]
		public float Value { get; set; }

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	/// <summary>
	/// This FsmInt, like FsmString and FsmGameObject below, has no implicit conversion from its
	/// value type, while PlayMaker's versions of these classes do, so assigning an int to an FsmInt
	/// field doesn't compile here.
	/// </summary>
	[Serializable]
	public class FsmInt : NamedVariable
	{
		[field: SerializeField]
		public int Value { get; set; }
	}

	[Serializable]
	public class FsmBool : NamedVariable
	{
		[field: SerializeField]
		public bool Value { get; set; }

		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}

	[Serializable]
	public class FsmString : NamedVariable
	{
		[field: SerializeField]
		public string Value { get; set; }

		public override string ToString()
		{
			return Value;
		}
	}

	[Serializable]
	public class FsmGameObject : NamedVariable
	{
		[field: SerializeField]
		public GameObject Value { get; set; }
	}

	[Serializable]
	public class FsmVector3 : NamedVariable
	{
		[field: SerializeField]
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
		[field: SerializeField]
		public OwnerDefaultOption OwnerOption { get; set; }

		[field: SerializeField]
		public FsmGameObject GameObject { get; set; }
	}
}
