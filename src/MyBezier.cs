using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A closed curve through a track's points: time 0 is the first point, i / count the i-th, and
/// time 1 is back at the first. Each span is a cubic Bezier whose handles follow the neighbouring
/// points, so the curve passes through every point smoothly. leftRightRatio -1..1 picks the left
/// edge, centre or right edge; a sub path a point lacks falls back to path 0.
/// </summary>
public class MyBezier
{
	private List<WayPoint>[] _points;

	public MyBezier(SimpleMafiaCarWaypoint[] waypoints)
	{
		_points = new List<WayPoint>[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
		{
			_points[i] = waypoints[i].wayPoint;
		}
	}

	public MyBezier(MafiaCarWaypoint[] waypoints)
	{
		_points = new List<WayPoint>[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
		{
			_points[i] = waypoints[i].wayPointPath;
		}
	}

	public Vector3 GetPointAtTime(float t, float leftRightRatio = 0f, int pathIndex = 0)
	{
		int count = _points.Length;
		if (count == 0)
			return Vector3.zero;

		float scaled = Mathf.Repeat(t, 1f) * count;
		int index = Mathf.Min(Mathf.FloorToInt(scaled), count - 1);
		float u = scaled - index;

		Vector3 p0 = _GetPos(index - 1, leftRightRatio, pathIndex);
		Vector3 p1 = _GetPos(index, leftRightRatio, pathIndex);
		Vector3 p2 = _GetPos(index + 1, leftRightRatio, pathIndex);
		Vector3 p3 = _GetPos(index + 2, leftRightRatio, pathIndex);

		Vector3 c1 = p1 + (p2 - p0) / 6f;
		Vector3 c2 = p2 - (p3 - p1) / 6f;

		float v = 1f - u;
		return p1 * (v * v * v) + c1 * (3f * v * v * u) + c2 * (3f * v * u * u) + p2 * (u * u * u);
	}

	Vector3 _GetPos(int index, float ratio, int pathIndex)
	{
		int count = _points.Length;
		List<WayPoint> path = _points[((index % count) + count) % count];
		WayPoint point = path[pathIndex < path.Count ? pathIndex : 0];

		if (ratio > 0)
			return point.right * ratio + point.center * (1 - ratio);
		else
			return point.left * -ratio + point.center * (1 + ratio);
	}
}
