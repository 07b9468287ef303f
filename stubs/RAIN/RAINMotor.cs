// Stand-in for RAIN AI (RAIN.Motion): RAINMotor, the base of an AI's motor, and MoveLookTarget.
using UnityEngine;

namespace RAIN.Motion
{
	/// <summary>
	/// Empty here; RAIN's MoveLookTarget holds the position or object aimed at.
	/// </summary>
	public class MoveLookTarget
	{
	}

	public abstract class RAINMotor
	{
		public abstract void ApplyMotionTransforms();

		public abstract bool Face();

		public abstract bool FaceAt(Vector3 position);

		public abstract bool IsAt(MoveLookTarget aTarget);

		public abstract bool IsAt(Vector3 aPosition);

		public abstract bool IsFacing(MoveLookTarget aTarget);

		public abstract bool IsFacing(Vector3 aPosition);

		public abstract bool Move();

		public abstract bool MoveTo(Vector3 position);

		public abstract void Stop();

		public abstract void UpdateAnimation();

		public abstract void UpdateIK(int aLayerIndex);

		public abstract void UpdateMotionTransforms();

		public abstract void UpdateRootMotion();
	}
}
