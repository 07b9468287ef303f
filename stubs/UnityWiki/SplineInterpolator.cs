// Stands in for the Unity-wiki SplineInterpolator script: a Catmull-Rom (Hermite) curve through timed nodes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SplineInterpolator : MonoBehaviour
{
    private List<Vector3> points = new List<Vector3>();
    private List<float> times = new List<float>();

    internal void SetNodes(List<Vector3> points, List<float> times)
    {
        this.points = points;
        this.times = times;
    }

    /// <summary>
    /// The point of the curve at timeParam; before the first node it is the first node, after the last
    /// the last.
    /// </summary>
    public Vector3 GetHermiteAtTimeNoEase(float timeParam)
    {
        if (points.Count == 0)
        {
            throw new InvalidOperationException("The spline has no nodes: InitSpline has not run.");
        }
        if (timeParam <= times[0])
        {
            return points[0];
        }
        int last = points.Count - 1;
        if (timeParam >= times[last])
        {
            return points[last];
        }

        int c = 0;
        while (times[c + 1] <= timeParam)
        {
            c++;
        }

        float t = (timeParam - times[c]) / (times[c + 1] - times[c]);
        Vector3 p0 = points[Math.Max(c - 1, 0)];
        Vector3 p1 = points[c];
        Vector3 p2 = points[c + 1];
        Vector3 p3 = points[Math.Min(c + 2, last)];
        Vector3 tangent1 = (p2 - p0) * 0.5f;
        Vector3 tangent2 = (p3 - p1) * 0.5f;

        float t2 = t * t;
        float t3 = t2 * t;
        return p1 * (2f * t3 - 3f * t2 + 1f)
            + p2 * (-2f * t3 + 3f * t2)
            + tangent1 * (t3 - 2f * t2 + t)
            + tangent2 * (t3 - t2);
    }
}
