/*
 * Moves a point along a queue of 2D waypoints by tweening X and Y separately; when the queue runs
 * dry it waits a random time and then asks for more through callbackNeedNextPos. Init must set
 * Owner before Start, because each leg reads the runner's stat and movement from it. Update must
 * run every frame, since it alone advances both tweens and the wait timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquidMoventAgent
{
    public enum State
    {
        NONE,
        WAIT,
        MOVE,
        ARRIVED
    }

    public TrackSquidBehaviour Owner;

    State myState;

    float speedRatio;

    public System.Action callbackNeedNextPos;

    MAFIA.mfTimer waitTimer = new MAFIA.mfTimer();

    public List<Vector2> wayPoint = new List<Vector2>();
    /// <summary>
    /// Holds the last target started and serves as the origin when measuring the next leg's
    /// distance.
    /// </summary>
    public Vector2 oldWayPoint = Vector2.zero;

    ToTweenValue toX = new ToTweenValue();
    ToTweenValue toY = new ToTweenValue();

    public void Init(TrackSquidBehaviour owner)
    {
        Owner = owner;
    }

    public float GetPosX() { return toX.GetValue(); }
    public float GetPosY() { return toY.GetValue(); }

    public void AddWayPoint(Vector2 addPos)
    {
        wayPoint.Add(addPos);
    }

    public void Start()
    {
        _MoveNext();
    }

    public void Update(float dt)
    {
        toX.Update(dt);
        toY.Update(dt);
        waitTimer.Update(dt);
    }

    /// <summary>
    /// Leg time is distance divided by mobility: from (0,0) to (3,4) with mobility 2 the tween runs
    /// 5 / 2 = 2.5 seconds. Without stats the speed stays 1, and a mobility of zero or less gives a
    /// 99999-second leg instead of a division by zero.
    /// </summary>
    bool _MoveNext()
    {
        if (wayPoint.Count <= 0)
        {
            return false;
        }
        var toPos = wayPoint[0];
        wayPoint.RemoveAt(0);
        oldWayPoint -= toPos;
        var distance = oldWayPoint.magnitude;
        var speed = 1f;
        var time = 0f;
        if (Owner.getRunner.stat != null)
        {
            speed = Owner.getRunner.stat.NowCarStat.mobility;
        }
        if (speed <= 0f)
        {
            time = 99999f;
        }
        else
        {
            time = distance / speed;
        }
        toX.Start(time, toPos.x, Owner.getRunner.movement);
        toY.Start(time, toPos.y, Owner.getRunner.movement);
        // Only the X tween reports arrival, so both tweens are started with the same time.
        toX.callBack = _Arrived;
        oldWayPoint = toPos;
        return true;
    }


    void _Arrived()
    {
        
        if(_MoveNext() == false)
        {
            _Wait();
        }
    }

    void _Wait()
    {
        var waitTime = 0f;
        if(Owner.getRunner.stat != null)
        {
            waitTime = Random.RandomRange(Owner.getRunner.stat.NowCarStat.WaitTimeMin, Owner.getRunner.stat.NowCarStat.WaitTimeMax);
        }
        waitTimer.Init(waitTime);
        waitTimer.StartTimer();
        waitTimer.SetCallBack(_OnCompleteWait);
    }

    void _OnCompleteWait()
    {
        waitTimer.Off();

        if (callbackNeedNextPos != null)
        {
            callbackNeedNextPos();
        }
    }
}
