// Stands in for the Unity-wiki SplineController script: hands the children of SplineRoot, in order, to the SplineInterpolator beside it as the spline's nodes.
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public GameObject SplineRoot;
    public float Duration = 10f;

    /// <summary>
    /// The nodes are spread evenly over Duration: node i sits at time i * Duration / (count - 1).
    /// </summary>
    public void InitSpline()
    {
        Transform root = SplineRoot.transform;
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < root.childCount; i++)
        {
            points.Add(root.GetChild(i).position);
        }

        float step = points.Count > 1 ? Duration / (points.Count - 1) : 0f;
        List<float> times = new List<float>();
        for (int i = 0; i < points.Count; i++)
        {
            times.Add(i * step);
        }

        GetComponent<SplineInterpolator>().SetNodes(points, times);
    }
}
