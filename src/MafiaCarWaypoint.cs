/*
 * Marks one control point of a car route: a transform plus one or more cross-sections (sub-paths).
 * Their left and right edges sit width to either side of the center along transform.right.
 * CarPath.LoadPath fills length, accLength and detailPathCount. On enter and exit, it passes the
 * activator to PlayMaker FSMs and sends them an event. An entered list keeps each activator from
 * firing enter again until it exits.
 */
using System.Collections.Generic;
using UnityEngine;

using HutongGames.PlayMaker;
using Singleton;

using MafiaDebug;
using Debug = MafiaDebug.Debug;
public class MafiaCarWaypoint : MonoBehaviour
{
    public float length;
    public float accLength;

    public int detailPathCount;

    public List<WayPoint> wayPointPath = new List<WayPoint>();

    public float width;
    public Vector3 left;
    public Vector3 right;
    public Vector3 center;

    public PlayMakerFSM[] EnterEventList;
    public PlayMakerFSM[] ExitEventList;
    List<GameObject> entered = new List<GameObject>();

    Transform trans;

    private PathFsmEnventEnabler enabler;


    void Awake()
    {
        trans = transform;
        enabler = GetComponent<PathFsmEnventEnabler>();
    }
    /// <summary>
    /// Seeds sub-path 0 from the single left, center and right fields when the list is empty.
    /// </summary>
    void OnValidate()
    {
        if (wayPointPath.Count == 0)
        {
            WayPoint w = new WayPoint(left, center, right);
            wayPointPath.Add(w);
        }
    }
    /// <summary>
    /// Same blend as SimpleMafiaCarWaypoint.GetPos, but with no fallback, so pathIndex must name an
    /// existing sub-path.
    /// </summary>
    public Vector3 GetPos(float ratio, int pathIndex = 0)
    {
        if (ratio > 0)
            return wayPointPath[pathIndex].right * ratio + wayPointPath[pathIndex].center * (1 - ratio);
        else
            return wayPointPath[pathIndex].left * -ratio + wayPointPath[pathIndex].center * (1 + ratio);
    }

    /// <summary>
    /// With fix, width snaps to the next multiple of the step: 2.3 with +0.5 gives 2.5, 2.3 with
    /// -0.5 gives 2.0, and an exact 2.5 with +0.5 moves on to 3.0. A zero delta returns first,
    /// which also avoids dividing by it.
    /// </summary>
    public void AddWidth(float widthDelta, bool fix = false, int pathIndex = 0)
    {
        if (widthDelta == 0f)
            return;
        if (fix)
        {
            if (widthDelta > 0)
                this.width = (Mathf.FloorToInt(this.width / widthDelta) + 1) * widthDelta;
            else
                this.width = (Mathf.CeilToInt(this.width / -widthDelta) - 1) * -widthDelta;
        }
        else
            this.width += widthDelta;

        UpdateLeftRight(pathIndex);
    }

    /// <summary>
    /// Rebuilds only the given sub-path; width is the distance from the center to each edge.
    /// </summary>
    public void UpdateLeftRight(int pathIndex = 0)
    {
        wayPointPath[pathIndex].left = wayPointPath[pathIndex].center + transform.right * -width;
        wayPointPath[pathIndex].right = wayPointPath[pathIndex].center + transform.right * width;
    }

    /// <summary>
    /// Moves only the center; the edges keep their old height until UpdateLeftRight runs.
    /// </summary>
    public void AddHeight(float addHeight, int pathIndex = 0)
    {
        wayPointPath[pathIndex].center.y += addHeight;
    }

    public void OnEnter(GameObject activator)
    {
        // With no path manager the trigger check and the FSM event check below are skipped.
        if (Singleton<PathManagerGetter>.Instance.pathManager != null)
        {
            if (!Singleton<PathManagerGetter>.Instance.pathManager.enableTrigger)
                return;
        }
        // The enabler is switched on even when FSM events are disabled, because that check comes
        // afterwards.
        if (enabler != null)
        {
            enabler.SetEnable(true);
        }

        if (Singleton<PathManagerGetter>.Instance.pathManager != null && !Singleton.Singleton<PathManagerGetter>.Instance.pathManager.enableFsmEvent)
            return;

        if(entered == null || EnterEventList == null)
        {
            Debug.LogError("MafiaCarWaypoint OnEnter entered is null");
            return;
        }

        // An activator already inside gets no second event until OnExit removes it.
        if(entered.Contains(activator))
        {
            return;
        }

        for(int i = 0; i < EnterEventList.Length; i++)
        {
            if(EnterEventList[i] == null)
            {
                Debug.LogErrorFormat("MafiaCarWaypoint OnEnter EnterEventList[{0}] is null", i);
                continue;
            }
            // An FSM without an activator variable still receives the event.
            FsmGameObject fsmGameObject = EnterEventList[i].FsmVariables.GetFsmGameObject("activator");
            if (fsmGameObject != null)
            {
                fsmGameObject.Value = activator;
            }
            EnterEventList[i].SendEvent("Entered");
        }

        entered.Add(activator);
    }

    public void OnExit(GameObject activator)
    {
        if (Singleton<PathManagerGetter>.Instance.pathManager != null)
        {
            // Exit handling is skipped only when the path manager disables both triggers and FSM
            // events.
            if (!Singleton<PathManagerGetter>.Instance.pathManager.enableTrigger && !Singleton.Singleton<PathManagerGetter>.Instance.pathManager.enableFsmEvent)
                return;
        }

        if(!entered.Contains(activator))
        {
            return;
        }

        if (ExitEventList == null)
            return;

        for (int i = 0; i < ExitEventList.Length; i++)
        {
            FsmGameObject fsmGameObject = ExitEventList[i].FsmVariables.GetFsmGameObject("activator");
            if (fsmGameObject != null)
            {
                fsmGameObject.Value = activator;
            }
            ExitEventList[i].SendEvent("Entered");
        }
        entered.Remove(activator);
    }

    void OnDrawGizmos()
    {
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        for (int i = 0; i < wayPointPath.Count; i++)
        {
            Gizmos.DrawSphere(wayPointPath[i].center, 0.5f);
        }
    }

    /// <summary>
    /// Adds a sub-path suffix only when the waypoint has more than one sub-path.
    /// </summary>
    public string GetName(int pathIndex)
    {
        if (wayPointPath.Count > 1)
            return string.Format("{0}_SubPath_{1}", gameObject.name, pathIndex);
        else
            return gameObject.name;
    }
}
