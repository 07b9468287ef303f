/*
 * Builds and queries a looping driving route from child MafiaCarWaypoint objects. LoadPath gathers
 * and renumbers the waypoints and fits a MyBezier through them. It resamples that curve into
 * detail_PathInfo entries, each holding left, center and right points per sub-path, and snaps them
 * to the Floor layer. From those samples it derives turn angles, section speeds, drift angles and
 * speed-weighted lengths, and rolls the lengths up into each waypoint. Without line renderers or
 * forceRecalc, LoadPath instead rebuilds the curve from the stored samples, and the query methods
 * reach detail_PathInfo through each waypoint's detailPathCount, so they depend on the layout a
 * full recalculation produced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Singleton;

using MafiaDebug;
using Debug = MafiaDebug.Debug;

/// <summary>
/// Serializable cross-section of the road: a center point with left and right edge points. The
/// three-vector constructor takes them in left, center, right order, while the copying constructors
/// duplicate the three Vector3 values into a new instance.
/// </summary>
[Serializable]
public class WayPoint
{
    public Vector3 left;
    public Vector3 right;
    public Vector3 center;


    public WayPoint(Vector3 _left, Vector3 _center, Vector3 _right)
    {
        left = _left;
        right = _right;
        center = _center;
    }
    public WayPoint(WayPoint other)
    {
        left = other.left;
        right = other.right;
        center = other.center;
    }

    public WayPoint(MafiaCarWaypoint carWaypoint)
    {
        left = carWaypoint.left;
        right = carWaypoint.right;
        center = carWaypoint.center;
    }

}
/// <summary>
/// Wraps a list of cross-sections, one per sub-path, so it can be built from a single point, a
/// waypoint or a stored sample. The MafiaCarWaypoint and DetailPathInfo constructors keep the
/// source's own list reference instead of copying it, so edits through either side are shared.
/// </summary>
public class SimpleMafiaCarWaypoint
{
    public List<WayPoint> wayPoint = new List<WayPoint>();

    public SimpleMafiaCarWaypoint(Vector3 left, Vector3 center, Vector3 right)
    {
        wayPoint.Add(new WayPoint(left, center, right));
    }
    public SimpleMafiaCarWaypoint(MafiaCarWaypoint carWaypoint)
    {
        wayPoint = carWaypoint.wayPointPath;
    }
    public SimpleMafiaCarWaypoint(DetailPathInfo detailInfo)
    {
        wayPoint = detailInfo.path;
    }
    /// <summary>
    /// Blends across the road. A positive ratio moves from center toward right, and zero or
    /// negative moves toward left: ratio 0.25 gives right*0.25 + center*0.75, and -1 gives left. A
    /// pathIndex past the last sub-path falls back to sub-path 0.
    /// </summary>
    public Vector3 GetPos(float ratio, int pathIndex = 0)
    {
        int index = pathIndex < wayPoint.Count ? pathIndex : 0;
        if (ratio > 0)
            return wayPoint[index].right * ratio + wayPoint[index].center * (1 - ratio);
        else
            return wayPoint[index].left * -ratio + wayPoint[index].center * (1 + ratio);
    }
}
/// <summary>
/// Component on the route's root object; its MafiaCarWaypoint children are the control points and
/// detail_PathInfo holds the resampled route.
/// </summary>
public class CarPath : MonoBehaviour
{
    /// <summary>
    /// Target spacing LoadPath uses when it picks the look-ahead point that sets each waypoint's
    /// facing.
    /// </summary>
    public const float CUT_LENGTH = 1.0f;

    /// <summary>
    /// Height above a sample point where the floor raycast starts, so a floor up to this far above
    /// the unsnapped point is still hit.
    /// </summary>
    private const float RayDist = 20.0f;
    /// <summary>
    /// Lower bound for section speed and the value GetSectionSpeed returns; the upper bound of 1.15
    /// is reached only through the banking allowance in LoadPath.
    /// </summary>
    private const float MIN_SPEED_RATIO = 0.7f;
    private const float MAX_SPEED_RATIO = 1.15f;

    public MyBezier bezier;

    public List<MafiaCarWaypoint> waypoints;
    public float totalLength;

    public Color[] lineColors;

    /// <summary>
    /// Resampled route in travel order. Each waypoint owns a run of detailPathCount consecutive
    /// entries, which GetMovingWalk and the length roll-up rely on.
    /// </summary>
    public List<DetailPathInfo> detail_PathInfo;

    //backupping for prediction path and real path
    public List<String> mapPartList;

    //this is used for checking objs
    public List<int> mapObjectList;
    /// <summary>
    /// Set form of mapObjectList, refilled in Awake for constant-time membership checks; duplicate
    /// ids collapse to one entry.
    /// </summary>
    public HashSet<int> mapObjectListHash = new HashSet<int>();

    /// <summary>
    /// Largest sub-path count any waypoint has reached through AddJunction, counting the base path.
    /// </summary>
    public int maxAdditionalPathCount;

    /// <summary>
    /// Samples per second of secondsForFullLoop; with the defaults, LoadPath makes 75 * 10 = 750
    /// samples.
    /// </summary>
    public int DIVISION_COUNT = 10;

    public float secondsForFullLoop = 75.0f;

    public int selectedSubPath;
    public int testDrivePathIndex;

    public List<List<MafiaCarWaypoint>> junctionList = new List<List<MafiaCarWaypoint>>();

    /// <summary>
    /// Calls LoadPath without line renderers, so it takes the quick route: it only rebuilds the
    /// waypoint list and the curve from the saved detail_PathInfo and recomputes nothing else.
    /// </summary>
    void Awake()
    {
        SetLineColor(true);
        LoadPath();

        mapObjectListHash.Clear();

        for (int i = 0; i < mapObjectList.Count; i++)
            mapObjectListHash.Add(mapObjectList[i]);

        Debug.Log("LoadPath: "+name);
    }

    /// <summary>
    /// Fills lineColors with three fixed colors; when forceSetting is false, this happens only if
    /// the array is missing or empty.
    /// </summary>
    void SetLineColor(bool forceSetting)
    {
        if (forceSetting || (lineColors == null || lineColors.Length == 0))
        {
            lineColors = new Color[3];
            lineColors[0] = new Color(0.9f, 0.0f, 0.0f, 0.9f);

            lineColors[1] = new Color(0.5f, 1.0f, 0.1f, 0.9f);

            lineColors[2] = new Color(0.4f, 0.4f, 1.0f, 0.9f);
        }
    }

    /// <summary>
    /// Never indexes an empty list: it first adds a new waypoint with a single zeroed
    /// cross-section.
    /// </summary>
    public MafiaCarWaypoint GetFirstWaypoint(bool fromEnd = false)
    {
        if (waypoints.Count == 0)
        {
            AddWaypoint(null);
        }

        return waypoints[fromEnd ? (waypoints.Count - 1) : 0];
    }

    /// <summary>
    /// Steps forward or, with prev, backward, wrapping at both ends; a waypoint not in the list is
    /// returned unchanged.
    /// </summary>
    public MafiaCarWaypoint GetNextWayPoint(MafiaCarWaypoint selected, bool prev = false)
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (waypoints[i] == selected)
            {
                if (!prev)
                    return waypoints[(i + 1) % waypoints.Count];
                else
                    return waypoints[(i - 1 + waypoints.Count) % waypoints.Count];
            }
        }
        return selected;
    }

    /// <summary>
    /// Creates a new child waypoint. With a source, it is placed one unit ahead along the source's
    /// forward direction, takes its rotation and width, and copies only sub-path 0 before its edges
    /// are rebuilt from the width. Without a source, it gets a single zeroed cross-section. It is
    /// always appended at the end of waypoints, wherever the source sits in the loop.
    /// </summary>
    public MafiaCarWaypoint AddWaypoint(MafiaCarWaypoint selected)
    {
        GameObject newObj = new GameObject("Waypoint");
        newObj.transform.parent = transform;

        if (selected != null)
        {
            Vector3 _newForward = selected.transform.forward;
            // Zeroing y before normalizing keeps the offset horizontal, so a tilted source does
            // not lift or sink the copy.
            _newForward.y = 0;
            _newForward.Normalize();

            newObj.name = selected.name + "\x0027";
            newObj.transform.localPosition = selected.transform.localPosition + _newForward;
            newObj.transform.localRotation = selected.transform.localRotation;
        }
        MafiaCarWaypoint point = newObj.AddComponent<MafiaCarWaypoint>();
        point.wayPointPath = new List<WayPoint>();
        if (selected != null)
        {
            point.width = selected.width;
            point.wayPointPath.Add(new WayPoint(selected.wayPointPath[0].left, selected.wayPointPath[0].center, selected.wayPointPath[0].right));
            point.UpdateLeftRight();
        }
        else
        {
            point.wayPointPath.Add(new WayPoint(Vector3.zero, Vector3.zero, Vector3.zero));
        }

        waypoints.Add(point);
        return point;
    }

    /// <summary>
    /// Adds a sub-path that starts as a copy of sub-path 0, so the new branch lies on top of the
    /// main path until it is edited.
    /// </summary>
    public void AddJunction(MafiaCarWaypoint selected)
    {
        WayPoint newPoint = new WayPoint(selected.wayPointPath[0]);
        selected.wayPointPath.Add(newPoint);
        
        if (maxAdditionalPathCount < selected.wayPointPath.Count)
        {
            maxAdditionalPathCount = selected.wayPointPath.Count;
        }
    }
    public float GetMaxSpeedRatio()
    {
        return MAX_SPEED_RATIO;
    }
    /// <summary>
    /// Appends to the list, without clearing it, one entry per sample in the range. Each entry's
    /// xyz is the sample's center and its w is the section speed, for the requested sub-path or for
    /// sub-path 0 where the sample has fewer. The return value is always MIN_SPEED_RATIO.
    /// </summary>
    public float GetSectionSpeed(MafiaCarWaypoint selected, ref List<Vector4> list, int pathIndex = 0)
    {
        int listCount = waypoints.Count;
        int wayCount = waypoints.Count;

        int startIndex = 0;
        int endIndex = 0;
        if (wayCount > listCount * 2 + 1)
        {
            for (int count = 0; count < listCount; count++)
            {
                startIndex -= waypoints[(wayCount - 1) - count].detailPathCount;
                endIndex += waypoints[count].detailPathCount;
            }
            for (int count = 0; count < wayCount; count++)
            {
                if (waypoints[count] == selected)
                    break;
                startIndex += waypoints[(wayCount - listCount + count) % wayCount].detailPathCount;
                endIndex += waypoints[(count + listCount) % wayCount].detailPathCount;
            }
        }
        else
        {
            startIndex = 0;
            endIndex = detail_PathInfo.Count;
        }

        wayCount = detail_PathInfo.Count;
        // Indices wrap modulo the sample count, so a range that starts below zero continues from
        // the end of the loop.
        for (int i = startIndex; i < endIndex; i++)
        {
            int index = (i + wayCount) % wayCount;
            int subPathIndex = detail_PathInfo[(i + wayCount) % wayCount].path.Count <= pathIndex ? 0 : pathIndex;
            Vector4 newPoint = detail_PathInfo[index].path[subPathIndex].center;
            newPoint.w = detail_PathInfo[index].sectionSpeed[subPathIndex];
            list.Add(newPoint);
        }
        return MIN_SPEED_RATIO;
    }

    /// <summary>
    /// Appends the centers of the samples owned by the selected waypoint, or with prev those owned
    /// by the waypoint before it, reversed. With detailPathCount 10, 12 and 8 and the second
    /// waypoint selected, the range ends as 10 to 22, giving samples 10 to 21; with prev it is 0 to
    /// 10, giving samples 9 down to 0.
    /// </summary>
    public void GetMovingWalk(MafiaCarWaypoint selected, ref List<Vector3> list, bool prev = false, int pathIndex = 0)
    {
        int listCount = waypoints.Count;
        // With fewer than two waypoints, the list is left untouched.
        if (listCount < 2)
        return;

        // The range starts one segment back, covering the last waypoint's samples as negative
        // indices, and each waypoint passed in the loop shifts both ends forward by one segment.
        int startIndex = -waypoints[listCount - 1].detailPathCount;
        int endIndex = waypoints[0].detailPathCount;

        for (int i = 0; i < listCount; i++)
        {
            if (waypoints[i] == selected)
            {
                if (prev)
                    endIndex -= waypoints[i].detailPathCount;
                else
                    startIndex += waypoints[(listCount - 1 + i) % listCount].detailPathCount;
                break;
            }
            startIndex += waypoints[(listCount - 1 + i) % listCount].detailPathCount;
            endIndex += waypoints[(i + 1) % listCount].detailPathCount;
        }

        listCount = detail_PathInfo.Count;
        for (int i = startIndex; i < endIndex; i++)
        {
            int index = (i + listCount) % listCount;
            int subPathIndex = detail_PathInfo[index].path.Count <= pathIndex ? 0 : pathIndex;
            list.Add(detail_PathInfo[index].path[subPathIndex].center);
        }

        // The swap runs over the whole list, so any entries the caller put in before the call are
        // reversed along with the new ones.
        if (prev)
        {
            //invert;
            for (int i = 0; i < list.Count / 2; i++)
            {
                Vector3 tmp = list[i];
                list[i] = list[list.Count - 1 - i];
                list[list.Count - 1 - i] = tmp;
            }
        }

    }

    /// <summary>
    /// Converts waypoint indices to curve times by dividing by the waypoint count: 1 and 2 of 4
    /// become 0.25 and 0.5. A negative indexFrom selects the closing segment, from the last
    /// waypoint to time 1.
    /// </summary>
    public float GetDist(int indexFrom, int indexTo, int selectedPath)
    {
        if (indexFrom < 0)
        {
            indexFrom = waypoints.Count - 1;
            indexTo = waypoints.Count;
        }

        float from = ((float)indexFrom) / waypoints.Count;
        float to = ((float)indexTo) / waypoints.Count;
        return _GetDist(from, to, selectedPath);
    }

    /// <summary>
    /// Approximates arc length with ten straight chords of equal time. prevTime is clamped to the
    /// end time so that float rounding cannot step past it.
    /// </summary>
    float _GetDist(float from, float to, int selectedPath)
    {
        int loopCount = 10;
        float terms = (to - from) / loopCount;
        float curTime = from;
        float prevTime = from;
        float dist = 0;

        for (int i = 0; i < loopCount; i++)
        {
            curTime = prevTime;
            prevTime += terms;
            if (prevTime >= to)
                prevTime = to;
            Vector3 pivotPosition = bezier.GetPointAtTime(curTime, 0, selectedPath);
            Vector3 nextPosition = bezier.GetPointAtTime(prevTime, 0, selectedPath);
            nextPosition -= pivotPosition;
            dist += nextPosition.magnitude;

        }

        return dist;
    }

    /// <summary>
    /// pathIndex only chooses which sub-path DrawLine shows; the samples are built for every
    /// sub-path.
    /// </summary>
    public void LoadPath(LineRenderer[] lines = null, int pathIndex = 0, bool forceRecalc = false)
    {
        selectedSubPath = pathIndex;

        //Recalc Distance & Rotate all to face forward-to

        waypoints = new List<MafiaCarWaypoint>();
        // Waypoints are gathered from the children on each call, so ones added or removed in the
        // hierarchy are picked up.
        waypoints.AddRange(GetComponentsInChildren<MafiaCarWaypoint>());

        // Sorting by the current names before renumbering keeps their relative order. Each
        // waypoint then gets a zero-padded, 1-based name such as 00001, so name order matches
        // index order in later sorts.
        waypoints.Sort(delegate (MafiaCarWaypoint i1, MafiaCarWaypoint i2) { return i1.name.CompareTo(i2.name); });

        for (int i = 0; i < waypoints.Count; i++)
        {
            waypoints[i].name = (i + 1).ToString("D5");
        }

        // Quick route: wraps each saved sample in a SimpleMafiaCarWaypoint for the curve and
        // returns. Lengths, speeds, angles and counts keep their serialized values.
        if (lines == null && !forceRecalc)
        {
            List<SimpleMafiaCarWaypoint> newSimpleList = new List<SimpleMafiaCarWaypoint>();
            for (int i = 0; i < detail_PathInfo.Count; i++)
            {
                SimpleMafiaCarWaypoint point = new SimpleMafiaCarWaypoint(detail_PathInfo[i]);
                newSimpleList.Add(point);
            }
            bezier = new MyBezier(newSimpleList.ToArray());
            return;
        }

        // The totals are reset because the sampling loop below counts detailPathCount up with ++
        // and the lengths are re-summed.
        totalLength = 0;
        for (int i = 0; i < waypoints.Count; i++)
        {
            waypoints[i].length = 0;
            waypoints[i].detailPathCount = 0;
        }
        detail_PathInfo = new List<DetailPathInfo>();

        //Setting Rotation
        if (waypoints.Count >= 2)
        {
            bezier = new MyBezier(waypoints.ToArray());
            List<MafiaCarWaypoint> newList = new List<MafiaCarWaypoint>(waypoints.ToArray());
            newList.Add(waypoints[waypoints.Count - 1]);
            MyBezier bezier2 = new MyBezier(newList.ToArray());
            for (int i = 0; i < waypoints.Count; i++)
            {
                Vector3 prevPoint = bezier.GetPointAtTime((float)i / waypoints.Count);
                Vector3 newPoint = bezier.GetPointAtTime((float)(i + 1) / waypoints.Count);
                // Picks a look-ahead point about CUT_LENGTH along the segment. A 4.3-unit segment
                // gives selectNumber 5, so the waypoint faces the point at time (i + 0.2) / count.
                // Coincident ends give 0, and that waypoint keeps its rotation.
                int selectNumber = Mathf.CeilToInt((newPoint - prevPoint).magnitude / CUT_LENGTH);
                if (selectNumber == 0)
                    continue;
                float newTime = ((float)i + 1.0f / selectNumber) / waypoints.Count;
                Vector3 newLook = bezier.GetPointAtTime(newTime);

                waypoints[i].transform.localRotation = Quaternion.LookRotation(newLook - prevPoint);

                // Rotating changes transform.right, so the edges of sub-path 0 are rebuilt to stay
                // perpendicular at the set width.
                waypoints[i].UpdateLeftRight();

            }

            //time step per sec
            int detailPathCount = ((int)secondsForFullLoop) * DIVISION_COUNT;

            // A sample's owner is the curve segment its time falls in: with 750 samples and 5
            // waypoints, sample 160 has time 0.2133 and belongs to waypoint 1. Times stay below 1,
            // so index never reaches the count. Owners only increase with i, so each waypoint's
            // samples are contiguous.
            for (int i = 0; i < detailPathCount; i++)
            {
                DetailPathInfo newInfo = new DetailPathInfo();
                float totalTime = ((float)i) / detailPathCount;
                int index = (int)(totalTime * waypoints.Count);
                newInfo.path = new List<WayPoint>();
                waypoints[index].detailPathCount++;

                // A sample has as many sub-paths as its owning waypoint; lateral offsets -1, 0 and
                // 1 give its left, center and right points.
                for (int j = 0; j < waypoints[index].wayPointPath.Count; j++)
                {
                    Vector3 left = bezier.GetPointAtTime(totalTime, -1.0f, j);
                    Vector3 center = bezier.GetPointAtTime(totalTime, 0.0f, j);
                    Vector3 right = bezier.GetPointAtTime(totalTime, 1.0f, j);

                    WayPoint newWay = new WayPoint(left, center, right);
                    newInfo.path.Add(newWay);
                }

                detail_PathInfo.Add(newInfo);
            }

            //Putting Height;
            for (int i = 0; i < detail_PathInfo.Count; i++)
            {
                for (int j = 0; j < detail_PathInfo[i].path.Count; j++)
                {
                    WayPoint p = detail_PathInfo[i].path[j];
                    // Each point is dropped onto the Floor layer from RayDist above, within 100
                    // units; on a miss the curve's height is kept. WayPoint is a class, so
                    // changing p changes the stored sample.
                    Ray newRay = new Ray(p.left + Vector3.up * RayDist, Vector3.down);
                    RaycastHit hitInfo;
                    if (Physics.Raycast(newRay, out hitInfo, 100.0f, 1 << LayerMask.NameToLayer("Floor")))
                    {
                        p.left.y = hitInfo.point.y;
                    }
                    newRay = new Ray(p.center + Vector3.up * RayDist, Vector3.down);
                    if (Physics.Raycast(newRay, out hitInfo, 100.0f, 1 << LayerMask.NameToLayer("Floor")))
                    {
                        p.center.y = hitInfo.point.y;
                    }
                    newRay = new Ray(p.right + Vector3.up * RayDist, Vector3.down);
                    if (Physics.Raycast(newRay, out hitInfo, 100.0f, 1 << LayerMask.NameToLayer("Floor")))
                    {
                        p.right.y = hitInfo.point.y;
                    }
                }
            }

            //Calc Angle
            int dpiListCount = detail_PathInfo.Count;
            for (int i = 0; i < dpiListCount; i++)
            {
                List<float> angleList = new List<float>();
                for (int j = 0; j < detail_PathInfo[i].path.Count; j++)
                {
                    // The turn at each sample compares incoming and outgoing center directions,
                    // wrapping around the loop. A neighbour with fewer sub-paths is compared
                    // through its sub-path 0.
                    int tIndex = j < detail_PathInfo[(i - 1 + dpiListCount) % dpiListCount].path.Count ? j : 0;
                    int tIndex2 = j < detail_PathInfo[(i + 1) % dpiListCount].path.Count ? j : 0;
                    Vector3 a = detail_PathInfo[i].path[j].center - detail_PathInfo[(i - 1 + dpiListCount) % dpiListCount].path[tIndex].center;
                    Vector3 b = detail_PathInfo[(i + 1) % dpiListCount].path[tIndex2].center - detail_PathInfo[i].path[j].center;
                    angleList.Add(PluginUtil.AngleDir(a, b, Vector3.up) * Mathf.Rad2Deg);
                }

                detail_PathInfo[i].angle = angleList;
            }

            //프로토타입 버전 Banking
            //SectionSpeed
            float testSpeed = 1.0f;
            float tooHighBanking = 0.0f;
            float maxAngle = 2.0f;

            // Runs twice around the route and stores values only on the second lap, so the speed
            // and banking carried from sample to sample have settled before the start of the loop
            // is written. One testSpeed is also carried across the sub-paths of a sample.
            for (int i = 0; i < dpiListCount * 2; i++)
            {
                List<float> sectionSpeedList = new List<float>();
                for (int j = 0; j < detail_PathInfo[i % dpiListCount].angle.Count; j++)
                {
                    float sectionAdd = 0.0f;
                    // Looks at the samples 8 and 9 places ahead, weighted 0.002 and 0.004. A turn
                    // under maxAngle (2) raises speed and a sharper one lowers it, so a flat
                    // straight with zero angles adds 2*0.002 + 2*0.004 = 0.012 per step.
                    int d1 = Mathf.CeilToInt(2);
                    int d2 = Mathf.CeilToInt(8);
                    for (int k = 0; k < d1; k++)
                    {
                        int testIndex = j < detail_PathInfo[(i + k + d2) % dpiListCount].angle.Count ? j : 0;
                        float dist = Mathf.Abs(detail_PathInfo[(i + k + d2) % dpiListCount].angle[testIndex]);
                        float testPow = ((1.0f * k) + (d1 * 0.5f)) / ((1.0f * d1) + (d1 * 0.5f)) * 0.006f;
                        sectionAdd += (maxAngle - dist) * testPow;
                        tooHighBanking += (maxAngle * 0.25f - dist) * 0.00075f;
                    }
                    int testIndex2 = j < detail_PathInfo[(i + 1) % dpiListCount].path.Count ? j : 0;
                    float heightDist = detail_PathInfo[(i + 1) % dpiListCount].path[testIndex2].center.y - detail_PathInfo[i % dpiListCount].path[j].center.y;
                    // Climbing to the next sample lowers speed by 0.052 per unit of rise, and a
                    // descent raises it.
                    sectionAdd -= (heightDist) * 0.052f;
                    tooHighBanking -= (heightDist) * 0.0035f;
                    // The banking allowance grows on turns under 0.5 and on descents. Clamped to 0
                    // through 0.15, it lets the speed cap rise from 1 up to MAX_SPEED_RATIO.
                    tooHighBanking = Mathf.Clamp(tooHighBanking, 0.0f, MAX_SPEED_RATIO - 1.0f);
                    testSpeed = Mathf.Clamp(testSpeed + sectionAdd, MIN_SPEED_RATIO, 1.0f + tooHighBanking);
                    if (i >= dpiListCount)
                    {
                        sectionSpeedList.Add(testSpeed);
                    }
                }
                if (sectionSpeedList.Count > 0)
                    detail_PathInfo[i % dpiListCount].sectionSpeed = sectionSpeedList;
            }

            //Angular Speed
            float accAngle = 0;
            float allowAngle = 1.5f;
            // Same two-lap scheme as section speed. This pass reads sectionSpeed, so it must run
            // after that loop.
            for (int i = 0; i < dpiListCount * 2; i++)
            {
                List<float> angularSpeedList = new List<float>();
                for (int j = 0; j < detail_PathInfo[i % dpiListCount].path.Count; j++)
                {
                    float moveSum = 0.0f;
                    // Looks at the four samples 2 to 5 places ahead. A turn under allowAngle (1.5)
                    // pulls accAngle toward zero by up to 1.75 * 0.15 / speed, so the pull is
                    // stronger at low speed. A sharper turn pushes accAngle toward the turn's sign
                    // by the excess over 1.5, times 0.15, times speed.
                    int d1 = Mathf.CeilToInt(4);
                    int d2 = Mathf.CeilToInt(2);
                    for (int k = 0; k < d1; k++)
                    {
                        int testIndex = j < detail_PathInfo[(i + k + d2) % dpiListCount].angle.Count ? j : 0;
                        int speedIndex = j < detail_PathInfo[(i + k + d2) % dpiListCount].sectionSpeed.Count ? j : 0;
                        float dist = detail_PathInfo[(i + k + d2) % dpiListCount].angle[testIndex];
                        float speed = detail_PathInfo[(i + k + d2) % dpiListCount].sectionSpeed[speedIndex];
                        float absDist = Mathf.Abs(dist);
                        float testPower = 0.15f;
                        if (absDist < allowAngle)
                        {
                            if (accAngle > 0)
                            {
                                moveSum += (Mathf.Max(-1.75f, -accAngle) * testPower / speed);
                            }
                            else
                            {
                                moveSum += (Mathf.Min(1.75f, -accAngle) * testPower / speed);
                            }
                        }
                        else if (dist > 0)
                        {
                            moveSum += (absDist - allowAngle) * testPower * speed;
                        }
                        else
                        {
                            moveSum += (allowAngle - absDist) * testPower * speed;
                        }
                    }
                    // accAngle is shared across samples and sub-paths and is kept between -17.5
                    // and 17.5 before it is stored as driftAngle.
                    accAngle = Mathf.Clamp(accAngle + moveSum, -17.5f, 17.5f);

                    if (i >= dpiListCount)
                    {
                        angularSpeedList.Add(accAngle);
                    }
                }
                if (angularSpeedList.Count > 0)
                    detail_PathInfo[i % dpiListCount].driftAngle = angularSpeedList;
            }

            for (int i = 0; i < dpiListCount; i++)
            {
                // Length is the chord to the next sample divided by the mean section speed on
                // sub-path 0, so slow stretches count as longer: a 1.0 chord between speeds 0.8
                // and 1.0 gives 1 / 0.9, about 1.11.
                float d2 = (detail_PathInfo[i].sectionSpeed[0] + detail_PathInfo[(i + 1) % dpiListCount].sectionSpeed[0]) * 0.5f;
                detail_PathInfo[i].length = (detail_PathInfo[(i + 1) % dpiListCount].path[0].center - detail_PathInfo[i].path[0].center).magnitude / d2;

            }

            //LENGTH
            int pathCount = 0;
            totalLength = 0;
            for (int i = 0; i < waypoints.Count; i++)
            {
                waypoints[i].length = 0;
                // Relies on each waypoint's samples being contiguous and in waypoint order, as the
                // sampling loop lays them out.
                for (int j = 0; j < waypoints[i].detailPathCount; j++)
                {
                    waypoints[i].length += detail_PathInfo[pathCount + j].length;
                    totalLength += detail_PathInfo[pathCount + j].length;
                }
                pathCount += waypoints[i].detailPathCount;
            }

            //Acc Length
            float accLength = 0;
            for (int i = 0; i < waypoints.Count; i++)
            {
                accLength += waypoints[i].length;
                // A waypoint's accLength includes its own length, so it marks the end of its
                // segment; the last one matches totalLength up to rounding.
                waypoints[i].accLength = accLength;
            }
            accLength = 0;
            for (int i = 0; i < detail_PathInfo.Count; i++)
            {
                accLength += detail_PathInfo[i].length;
                detail_PathInfo[i].accLength = accLength;
            }
        }
        else if (lines != null)
        {
            // With fewer than two waypoints no samples are built, so any given lines are emptied.
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].positionCount = 0;
            }
        }
        DrawLine(lines);
    }

    private void DrawLine(LineRenderer[] lines)
    {
        if (lines == null) return;

        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].positionCount = detail_PathInfo.Count;
        }

        int testIndex = selectedSubPath;
        for (int i = 0; i < detail_PathInfo.Count; i++)
        {
            testIndex = selectedSubPath;
            if (detail_PathInfo[i].path.Count <= testIndex)
                testIndex = 0;
            lines[0].SetPosition(i, detail_PathInfo[i].path[testIndex].left);
            lines[2].SetPosition(i, detail_PathInfo[i].path[testIndex].right);
            lines[1].SetPosition(i, detail_PathInfo[i].path[testIndex].center);

            if (lines.Length > 3)
            {
                testIndex = selectedSubPath == 1 ? 0 : 1;
                if (detail_PathInfo[i].path.Count <= testIndex)
                    testIndex = 0;
                lines[3].SetPosition(i, detail_PathInfo[i].path[testIndex].left);
                lines[5].SetPosition(i, detail_PathInfo[i].path[testIndex].right);
                lines[4].SetPosition(i, detail_PathInfo[i].path[testIndex].center);
            }
        }
    }

    void OnDrawGizmos()
    {
    }
}
