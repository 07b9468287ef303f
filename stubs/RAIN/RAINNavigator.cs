// Stand-in for RAIN AI (RAIN.Navigation): RAINNavigator, the base of an AI's navigator, with its graph and path types.
using RAIN.Motion;
using RAIN.Navigation.Graph;
using RAIN.Navigation.Pathfinding;
using UnityEngine;

namespace RAIN.Navigation
{
	public abstract class RAINNavigator
	{
		public abstract RAINNavigationGraph CurrentGraph { get; set; }

		public abstract RAINPath CurrentPath { get; set; }

		public abstract bool IsPathfinding { get; }

		public abstract int NextWaypoint { get; set; }

		public abstract Vector3 ClosestPointOnGraph(Vector3 aPosition, float aMaxYOffset);

		public abstract MoveLookTarget GetNextPathWaypoint(bool aAllow3DMovement, bool aAllowOffGraphMovement, MoveLookTarget aCachedMoveLookTarget = null);

		public abstract MoveLookTarget GetNextPathWaypoint(MoveLookTarget aPathTarget, bool aAllow3DMovement, bool aAllowOffGraphMovement, MoveLookTarget aCachedMoveLookTarget = null);

		public abstract bool GetPathTo(Vector3 aPosition, int aMaxPathfindingSteps, bool aAllowOffGraphMovement, out RAINPath aPath);

		public abstract bool GetPathTo(Vector3 aPosition, int aMaxPathfindingSteps, float aMaxPathLength, bool aAllowOffGraphMovement, out RAINPath aPath);

		public abstract bool GetPathToMoveTarget(bool aAllowOffGraphMovement, out RAINPath aPath);

		public abstract bool GetPathToMoveTarget(MoveLookTarget aPathTarget, bool aAllowOffGraphMovement, out RAINPath aPath);

		public abstract bool IsAt(MoveLookTarget aTarget);

		public abstract bool OnGraph(Vector3 aPosition, float aMaxYOffset);

		public abstract float PathDistanceToTarget();

		public abstract void RestartPathfindingSearch();
	}
}

namespace RAIN.Navigation.Graph
{
	/// <summary>
	/// Empty here, unlike RAIN's graph, which holds the walkable graph paths are searched on.
	/// </summary>
	public class RAINNavigationGraph
	{
	}
}

namespace RAIN.Navigation.Pathfinding
{
	/// <summary>
	/// Empty here; RAIN's RAINPath holds the path's waypoints.
	/// </summary>
	public class RAINPath
	{
	}
}
