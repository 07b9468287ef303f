/*
 * Moves a car along a looping Bezier path by turning time into a lap fraction: passedTimeAbsolute
 * plus an offset, wrapped by secondsForFullLoop. Each frame FrameMove advances the lane zone,
 * copies its time offset into addDistTimer and decays chaseTimer. It then samples the lane point,
 * the track edges and two heading points, moves the transform and derives velocity. That main
 * sample also refreshes the drift angle and reports the current waypoint. The drift angle is
 * interpolated from per-section path data or wound up by a spin begun in StartSpin. Start must run
 * first, because it copies the lap time from the path and sets the head-tail gap.
 */
using UnityEngine;
using System;
using System.IO;

public class CarPathRunner : MonoBehaviour {
    public bool managerRunner = false;

    public TWEEN_TYPE movement;
    public CarPathManager carPathManager;
    public float delayTime;
    public float addDistTimer = 0;	// 서버와의 시간차이를 줄이기 위해 클라이언트에서 강제로 거리를 조정하는 용도로만 사용된다.

	void Start() {
		secondsForFullLoop = Path.secondsForFullLoop;
        // Converts half the car length into a time offset by scaling it with DIVISION_COUNT per
        // lap time. Head and tail are sampled this far before and after the current track time.
        timeGapBetweenHeadTail = CAR_HALF_LENGTH / secondsForFullLoop * Path.DIVISION_COUNT;
        delayTime = 0;
        chaseTimer = 0;
        chaseTimerVelocity = 0;

        isSpin = false;
    }

	public float secondsForFullLoop = 70;	// how long it takes to do a lap
	private const float CAR_HALF_LENGTH = 1.6f;
	private const float DELAY_DISTANCE = 4;
	private float delayDistRatio = 1;

    //spin effect
    public float currentDriftAngle;
    public float flickFlackStartAngle;
    public bool isSpin = false;
    private float spinStartTime;
    private float spinSpeed;
    private int spinDir;

    public float passedTimeAbsolute
    {
        get
        {
            // Base time fed to every sample; each caller's time offset is added to it before
            // wrapping to the lap.
            return carPathManager.passedTime + delayTime + carPathManager.startTime + addDistTimer;
        }
    }

    public Vector3 velocity = Vector3.zero;

    public Vector3 trackPosition;
    public Vector3 trackLeftPosition;
    public Vector3 trackRightPosition;

    //track rectZone
    public float trackRectHeight = 6;
    public TrackPositionZone trackPosZone = new TrackPositionZone();

    //ai mobility
    [SerializeField]
    public CarBaseStat stat;

    private MAFIA.Player owner;

    public MAFIA.Player ownerPlayer
    {
        set
        {
            owner = value;
        }
        get
        {
            return owner;
        }
    }

    public CarPath Path
    {
        get
        {
            return carPathManager.path;
        }
    }

    public int pathIndex;
    public bool isLocalPlayer;

    public Vector3 head;
    public Vector3 tail;
    private float timeGapBetweenHeadTail;

    public bool isBackRunner;
    public Vector3 moveVec;

    public void MoveToTrackPosition(MAFIA.TRACK_POSITION_ZONE type, float moveTime = 3.0f, Action OnCompleteWave = null)
    {
        OwnerTrackPosManager.SetPosition(ownerPlayer, type);
        trackPosZone.SetPos(type, moveTime);

        trackPosZone.completeMove_ZonePos += OnCompleteWave;

        // A zero move time applies the new zone at once, and SetTrackPosition relies on this.
        if(moveTime == 0)
        {
            trackPosZone.Update(0);
        }
        // Zone values below zero set the back-runner flag on both this runner and its player; all
        // other values clear it.
        if((int)type < 0)
        {
            ownerPlayer.SetBackRunner(true);
            isBackRunner = true;
        }
        else
        {
            ownerPlayer.SetBackRunner(false);
            isBackRunner = false;
        }
    }
    
    public bool IsArrived()
    {
        return trackPosZone.IsArrivedZonePos();
    }

    public void SetTrackPosition(MAFIA.TRACK_POSITION_ZONE type)
    {
        MoveToTrackPosition(type, 0);
    }

    //GStar Server
    public void SetMobilityFromGstarData()
    {
        TrackBehaviourBase tb = owner.tracker.trackBehaviour;

        if(tb.GetType() == MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID)
        {
            TrackSquidBehaviour tbuf = tb as TrackSquidBehaviour;
            tbuf.SetMobility();
        }
    }

    private bool disableFrameMove;

    public void FrameMove(float dt)
    {
        // After DisableFrameMove the zone, transform and velocity stop updating; this class never
        // clears the flag again.
        if (disableFrameMove)
            return;

        trackPosZone.Update(dt);
        float ztime = trackPosZone.GetTrackTimePosition();
        // The zone's time offset overwrites addDistTimer every frame, so any value set elsewhere
        // lasts only until the next FrameMove.
        addDistTimer = ztime;

        float lrRatio = trackPosZone.GetTrackLeftRight();

        if (chaseTimer > 0)
        {
            // SmoothDamp only nears zero, so once below 0.0001 the rest is removed linearly by dt
            // and clamped at zero. Above that it eases toward zero with a 2.5 second smooth time.
            if (chaseTimer < 0.0001f)
            {
                chaseTimer -= dt;

                if (chaseTimer < 0)
                    chaseTimer = 0;
            }
            else
                chaseTimer =  Mathf.SmoothDamp(chaseTimer, 0, ref chaseTimerVelocity, 2.5f);
 
        }
        // _GetTrackTime includes a whole lap, which the wrap in GetPointAtTime cancels. With a 70
        // second lap, chaseTimer 0 and addDistTimer 0 it returns 70, the same point as offset 0.
        float trackTime = _GetTrackTime();
        // Only this sample updates the drift angle and the runner's waypoint; head and tail just
        // read positions.
        trackPosition = GetPointAtTime(trackTime, true, lrRatio, true, out trackLeftPosition, out trackRightPosition, true);

        head = GetPointAtTime(trackTime - timeGapBetweenHeadTail, false, lrRatio);
        tail = GetPointAtTime(trackTime + timeGapBetweenHeadTail, false, lrRatio);

        moveVec = transform.position;

        transform.position = GetTrackPosition();
        transform.rotation = GetTrackRotation();

        moveVec = transform.position - moveVec;

        if (dt != 0)
            velocity = moveVec / dt;
    }

    public Vector3 GetTrackPosition(float addTime)
    {
        float trackTime = _GetTrackTime();
        return GetPointAtTime(trackTime - addTime);
    }

    public Vector3 GetTrackPosition()
    {
        return trackPosition;
    }

    public Quaternion GetTrackRotation()
    {
        return Quaternion.LookRotation((tail - head).normalized);
    }

    public Vector3 GetPointAtTime(float timeDelta, bool updateDriftAngle = false, float trackLRRatio = 0)
    {
        Vector3 l, r;
        return GetPointAtTime(timeDelta, updateDriftAngle, trackLRRatio, false, out l, out r, false);
    }

    public Vector3 GetPointAtTime(float timeDelta, bool updateDriftAngle, bool getLeftRightPos, out Vector3 left, out Vector3 Right)
    {
        float leftRightRatio = 0;
        return GetPointAtTime(timeDelta, updateDriftAngle, leftRightRatio, getLeftRightPos, out left, out Right, false);
    }

    public Vector3 GetPointAtTime(float timeDelta, bool updateDriftAngle, float leftRightRatio, bool getLeftRightPos, out Vector3 left, out Vector3 Right, bool updateWayPoint = false)
    {
        // Wraps the total time into one lap and normalises it to 0..1. With a total of 157.5 and a
        // 70 second lap, Repeat gives 17.5 and pos 0.25; with 20 waypoints i is 5, and with 8
        // detail sections section is 2.
        var pos = Mathf.Repeat(passedTimeAbsolute + timeDelta, secondsForFullLoop) / secondsForFullLoop;
        var i = (int)(pos * Path.waypoints.Count);

        var cnt = Path.detail_PathInfo.Count;
        var section = (int)((pos * cnt));

        //Update DriftAngle
        if (updateDriftAngle)
        {
            if (isSpin)
            {
                float appliedTime = Time.time - spinStartTime;
                // Spin ramp: before 0.4 s the ratio runs from about -0.67 up to 0, briefly turning
                // the angle against spinSpeed, and after that it climbs to 1 at 1.2 s. At 0.2 s
                // the ratio is -0.33 and at 0.8 s it is 0.5.
                float ratio = Mathf.Min((appliedTime - 0.4f) / 0.8f, 1.0f);
                if (appliedTime < 0.4f)
                    ratio = (appliedTime - 0.4f) / 0.6f;

                currentDriftAngle += spinSpeed * ratio * Time.deltaTime;
            }
            else
            {
                float avgAngle = 0;
                int avgRange = Mathf.CeilToInt(8);
                // Sums the drift angles of the next 8 sections, wrapping past the last one. Only
                // the sign of the sum is used, to pick the spin direction for a later StartSpin,
                // with a random side when the sum is zero.
                for (int angleIndex = 0; angleIndex < avgRange; angleIndex++)
                {
                    int pathSwitch = pathIndex < Path.detail_PathInfo[(section + angleIndex) % cnt].driftAngle.Count ? pathIndex : 0;
                    avgAngle += Path.detail_PathInfo[(section + angleIndex) % cnt].driftAngle[pathSwitch];
                }

                spinDir = 1;
                if (avgAngle == 0)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                        spinDir = -1;
                }
                else if (avgAngle < 0)
                {
                    spinDir = -1;
                }

                float t1 = (float)section / (float)cnt;
                float t2 = (float)((section + 1) % cnt) / (float)cnt;
                // Fraction of the way through the current section. With 8 sections and pos 0.3
                // this gives t1 0.25, t2 0.375 and tt 0.4.
                float tt = (pos - t1) / (t2 - t1);

                int pathSwitch1 = pathIndex < Path.detail_PathInfo[section].driftAngle.Count ? pathIndex : 0;
                float angle1 = Path.detail_PathInfo[section].driftAngle[pathSwitch1];
                int pathSwitch2 = pathIndex < Path.detail_PathInfo[(section + 1) % cnt].driftAngle.Count ? pathIndex : 0;
                float angle2 = Path.detail_PathInfo[(section + 1) % cnt].driftAngle[pathSwitch2];
                currentDriftAngle = (angle1 + (angle2 - angle1) * tt);
            }
        }

        //position
        if (getLeftRightPos)
        {
            left = Path.bezier.GetPointAtTime(pos, -1, pathIndex);
            Right = Path.bezier.GetPointAtTime(pos, 1, pathIndex);
        }
        else
        {
            left = Vector3.zero;
            Right = Vector3.zero;
        }

        if (updateWayPoint)
            carPathManager.UpdateRunnerWayPoint(ownerPlayer.gameObject, Path.waypoints[i]);

        return Path.bezier.GetPointAtTime(pos, leftRightRatio, pathIndex);
    }

    private float chaseTimer = 0;
    private float chaseTimerVelocity = 0;

    public Vector2 GetZoneRect()
    {
        Vector3 l, r;
        GetPointAtTime(_GetTrackTime(), false, true, out l, out r);
        r = r - l;

        return new Vector2(trackPosZone.zoneLengh, r.magnitude);
    }

    public void DisableFrameMove()
    {
        disableFrameMove = true;
    }

    public float GetCarHalfLength()
    {
        return CAR_HALF_LENGTH;
    }

    public void StartSpin()
    {
        isSpin = true;
        spinStartTime = Time.time;

        spinSpeed = 300 * spinDir;
        flickFlackStartAngle = Mathf.Abs(currentDriftAngle * 0.25f) + UnityEngine.Random.Range(70f, 80f);
    }

    public bool IsInTrack()
    {
        return true;
    }

    public TrackPositionZoneManager OwnerTrackPosManager;

	private float _GetTrackTime()
	{
		return secondsForFullLoop - chaseTimer  + addDistTimer;
	}
}
