/*
 * Navigator with no graph behind it: every path request fails with a null path, waypoint queries
 * return null, position checks return false and the path distance is zero, while IsPathfinding
 * stays true.
 */
using UnityEngine;
using RAIN.Motion;
using RAIN.Navigation.Graph;
using RAIN.Navigation.Pathfinding;
using RAIN.Serialization;

namespace RAIN.Navigation
{
	[RAINSerializableClass]
	public class EmptyRAINNavigator : RAINNavigator
	{
		public EmptyRAINNavigator()
		{
		}
		
		/// <summary>
		/// CurrentGraph, CurrentPath and NextWaypoint are plain auto-properties that keep whatever
		/// is assigned; nothing in this class reads them.
		/// </summary>
		public override RAINNavigationGraph CurrentGraph {

			get;

			set;
		}

		public override RAINPath CurrentPath {

			get;

			set;
		}

		/// <summary>
		/// Reports a search in progress at all times, although no search is ever started and
		/// RestartPathfindingSearch does nothing.
		/// </summary>
		public override bool IsPathfinding {
			get {
				return true;
			}
		}

		public override int NextWaypoint {

			get;

			set;
		}

		/// <summary>
		/// Returns the world origin for any input, not a point near aPosition.
		/// </summary>
		public override Vector3 ClosestPointOnGraph(Vector3 aPosition, float aMaxYOffset)
		{
			return Vector3.zero;
		}

		public override MoveLookTarget GetNextPathWaypoint(bool aAllow3DMovement, bool aAllowOffGraphMovement, MoveLookTarget aCachedMoveLookTarget = null)
		{
			return null;
		}

		public override MoveLookTarget GetNextPathWaypoint(MoveLookTarget aPathTarget, bool aAllow3DMovement, bool aAllowOffGraphMovement, MoveLookTarget aCachedMoveLookTarget = null)
		{
			return null;
		}

		/// <summary>
		/// The out path is set to null before returning false, so callers always get a defined
		/// value.
		/// </summary>
		public override bool GetPathTo (UnityEngine.Vector3 aPosition, int aMaxPathfindingSteps, bool aAllowOffGraphMovement, out RAINPath aPath)
		{
			aPath = null;
			return false;
		}
		
		public override bool GetPathTo (UnityEngine.Vector3 aPosition, int aMaxPathfindingSteps, float aMaxPathLength, bool aAllowOffGraphMovement, out RAINPath aPath)
		{
			aPath = null;
			return false;
		}

		public override bool GetPathToMoveTarget(bool aAllowOffGraphMovement, out RAINPath aPath)
		{
			aPath = null;
			return false;
		}

		public override bool GetPathToMoveTarget(MoveLookTarget aPathTarget, bool aAllowOffGraphMovement, out RAINPath aPath)
		{
			aPath = null;
			return false;
		}

		public override bool IsAt(MoveLookTarget aTarget)
		{
			return false;
		}

		public override bool OnGraph(Vector3 aPosition, float aMaxYOffset)
		{
			return false;
		}

		public override float PathDistanceToTarget()
		{
			return 0f;
		}

		public override void RestartPathfindingSearch()
		{
		}
	}
}
