/*
 * Serializable record of a route: waypoints, lengths, and per-section angle, speed and drift
 * lists.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DetailPathInfo
{
    public List<WayPoint> path;
    public float accLength;
    public float length;
    public List<float> angle;
    public List<float> sectionSpeed;
    public List<float> driftAngle;
}
