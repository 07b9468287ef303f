/*
 * RAIN motor that never moves or turns the body: Move, MoveTo, Face and FaceAt all report false,
 * IsAt and IsFacing always report false, and the transform, animation, IK and root-motion hooks
 * are empty.
 */
using UnityEngine;
using RAIN.Serialization;

namespace RAIN.Motion
{
	[RAINSerializableClass]
	public class EmptyRAINMotor : RAINMotor
	{
		public EmptyRAINMotor()
		{

		}

		public override void ApplyMotionTransforms()
		{
			
		}

		public override bool Face()
		{
			return false;
		}

		public override bool FaceAt(Vector3 position)
		{
			return false;
		}

		/// <summary>
		/// IsAt is false even for the body's own position, so arrival is never reported.
		/// </summary>
		public override bool IsAt(MoveLookTarget aTarget)
		{
			return false;
		}

		public override bool IsAt(Vector3 aPosition)
		{
			return false;
		}

		public override bool IsFacing(MoveLookTarget aTarget)
		{
			return false;
		}

		public override bool IsFacing(Vector3 aPosition)
		{
			return false;
		}

		public override bool Move()
		{
			return false;
		}

		public override bool MoveTo(Vector3 position)
		{
			return false;
		}

		public override void Stop()
		{
		}

		public override void UpdateAnimation()
		{
		}

		public override void UpdateIK(int aLayerIndex)
		{
		}

		public override void UpdateMotionTransforms()
		{
		}

		public override void UpdateRootMotion()
		{
		}
	}
}
