/*
 * Defines per-tracker movement strategies that turn a CarPathRunner's place on the track into the
 * body of a tracked car. TrackBehaviourBase keeps references taken from the owning Tracker in
 * SetOwnerTracker; TrackBoidBehaviour's FrameMove does nothing until that has supplied a runner.
 * TrackBehaviourNone does nothing at all. Each frame, TrackBoidBehaviour mixes a shaker wobble,
 * separation from other active boids and a pull toward the runner. It accumulates those offsets
 * for the head, centre, tail and a forward point, clamps them inside the track rectangle, snaps
 * the points to the floor and then places the rigidbody through TraceTracker.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaPacket;
using MAFIA;


/// <summary>
/// Base strategy whose virtual methods do nothing, so an owner can drive any subclass through the
/// same calls.
/// </summary>
[System.Serializable]
public class TrackBehaviourBase
{
    // default
    public bool movementTrackOnly = false;
    protected bool _EnableCarRot = false;

    protected bool _SidePos = false;
    public Vector3 OriginPos { get { return _originPos; } }
    protected Tracker _Owner;
    protected Player _player;
    protected CarPathRunner _runner;
    public CarPathRunner getRunner { get { return _runner; } }
    protected Transform _transform;

    protected Vector3 _originPos;
    public Vector3 GetMovement { get { return _addPosition; } }

    new protected Rigidbody rigidbody;

    protected Vector3 _relative;
    protected Vector3 _force;
    protected Vector3 _addPosition;

    /// <summary>
    /// Caches the runner, transform, rigidbody and Player of the tracker. _runner holds the runner
    /// reference taken at this moment, so this must be called again if the tracker gets a different
    /// runner.
    /// </summary>
    public void SetOwnerTracker(Tracker tracker)
    {
        _Owner = tracker;
        _runner = _Owner.runner;
        _transform = _Owner.transform;
        rigidbody = _Owner.GetComponent<Rigidbody>();
        _player = _Owner.GetComponent<Player>();
    }
    public void EnableCarRotate(bool enable)
    {
        _EnableCarRot = enable;
    }
    public virtual void SetSidePosition(bool side)
    {
        _SidePos = side;
    }

    public void SetTrackMovementOnly(bool value)
    {
        movementTrackOnly = value;
    }

    public virtual void InitBehaviour() { }
    public virtual BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.NONE; }
    public virtual void FrameMove(float dt) { }
    public virtual void TraceTracker(Rigidbody rb, ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt) { }
    public virtual void OnDrawGizmos() { }
}

public class TrackBehaviourNone : TrackBehaviourBase
{
    public override BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.NONE; }
    public override void InitBehaviour() { }
    public override void TraceTracker(Rigidbody rb, ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt) { }
    public override void FrameMove(float dt) { }
}


/// <summary>
/// Boid-style follower: the body drifts around the runner's track point, pushed apart from
/// neighbours and pulled back toward the runner.
/// </summary>
public class TrackBoidBehaviour : TrackBehaviourBase
{
    // public 
    public Shaker shakerPos = new Shaker();
	/// <summary>
	/// Scales the combined separation-and-pull vector each frame, together with dt.
	/// </summary>
	public float velocity = 0.01f;
    /// <summary>
    /// Strength of the push between two boids when they fully overlap; GetSeparationVector gives
    /// the falloff.
    /// </summary>
    public float repulsiveRatio = 70.0f;
	public float collisionRadius = 2.0f;

	private float tailTime = 0.1f;

    private Vector3 initialPosition;

    private Vector3 oldPosition;
    private Vector3 oldFowardPosition;

    private Vector3 shakerForwardPosOld = Vector3.zero;
    private Vector3 shakerCenterPosOld = Vector3.zero;
    private Vector3 shakerHeadPosOld = Vector3.zero;
    private Vector3 shakerTailPosOld = Vector3.zero;

    private Vector3 accumulateAddFowardPos = Vector3.zero;
    private Vector3 accumulateAddCenterPos = Vector3.zero;
    private Vector3 accumulateAddHeadPos = Vector3.zero;
    private Vector3 accumulateAddTailPos = Vector3.zero;

    public bool bfixedAnchor = false;
    public bool interpolation = true;
    private float interpolationTime = 5f;
    private float interpolationRatio = 1f;
    private Vector3 interpolationPos;
    private Vector3 interpolationPosNow;

    private Vector3 trackAgentPosOld = Vector3.zero;

    /// <summary>
    /// Captures start positions and sets the shaker's parameters; it must run after
    /// SetOwnerTracker, because InitPos reads _transform.
    /// </summary>
    void Awake()
    {
        // 위치 초기화
        InitPos();

        shakerPos.amount = 2;
        shakerPos.octave = 1;
        shakerPos.frequency = 0.05f;
    }

    /// <summary>
    /// Sets the interpolation ratio back to 1, at which _Interpolation returns the old position
    /// entirely until _InterpolationAddPos counts the ratio down.
    /// </summary>
    public void InitPos()
    {
        initialPosition = _transform.localPosition;
        oldPosition = _transform.position;
        interpolationPos = _transform.position;
        interpolationPosNow = interpolationPos;
        interpolationRatio = 1f;
    }

    /// <summary>
    /// Lowers the ratio by deltaTime/5 per call, clamped at 0, so it runs out after about five
    /// seconds; at 0.02 s per frame each call removes 0.004.
    /// </summary>
    void _InterpolationAddPos()
    {
        interpolationRatio -= Time.deltaTime / interpolationTime;
        if (interpolationRatio < 0)
        {
            interpolationRatio = 0f;
        }
    }

    public override BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.BOID; }
    public override void FrameMove(float dt)
    {
        if (_runner == null)
            return;
        // With a fixed anchor the tracker snaps to the runner first, so the separation and pull
        // below are measured from the track point.
        if (bfixedAnchor)
        {
            _transform.position = _runner.GetTrackPosition();
            _transform.rotation = _runner.GetTrackRotation();
        }

        // The shaker is stepped by dt+0.4, then back 0.2, back 0.4 and forward 0.2; the steps sum
        // to dt. If Update moves the shaker's clock by its argument, the forward, head, tail and
        // centre samples sit at staggered phases of the same wobble.
        float forewardtime = dt;
        float headTime = 0.2f;


        shakerPos.Update((forewardtime + (headTime * 2.0f)));
        Vector3 p2 = new Vector3(shakerPos.Position.x, shakerPos.Position.y, shakerPos.Position.z);
        // Every sample drops its height and doubles its depth, so the wobble moves the car only
        // across and along the track, twice as much along it.
        p2.y = 0.0f;
        p2.z *= 2.0f;

        shakerPos.Update(-(headTime));
        Vector3 p0 = new Vector3(shakerPos.Position.x, shakerPos.Position.y, shakerPos.Position.z);
        p0.y = 0.0f;
        p0.z *= 2.0f;

        shakerPos.Update(-(headTime * 2.0f));
        Vector3 p3 = new Vector3(shakerPos.Position.x, shakerPos.Position.y, shakerPos.Position.z);
        p3.y = 0.0f;
        p3.z *= 2.0f;

        shakerPos.Update(headTime);
        Vector3 p1 = shakerPos.Position;
        p1.y = 0.0f;
        p1.z *= 2.0f;

        Vector3 impulsePos = Vector3.zero;

        // Sums the push from every other active boid; inactive boids and the owner itself are
        // skipped.
        Dictionary<int, Tracker> boids = _runner.carPathManager.boids;
        foreach (var item in boids)
        {
            if (item.Value.gameObject.activeSelf == false)
            {
                continue;
            }

            if (item.Value.gameObject == _Owner.gameObject)
            {
                continue;
            }

                impulsePos += GetSeparationVector(item.Value);
        }

        // A tenth of the gap to the runner pulls the body back toward the track point; a body 5
        // units behind gets a pull of 0.5 before velocity and dt scale it.
        Vector3 offsetMove = _runner.transform.position - _transform.position;
        offsetMove *= 0.1f;
        Vector3 tend_to = impulsePos + offsetMove;

        Vector3 v = new Vector3();

        // With velocity 0.01 and dt 0.02 the vector is scaled by 0.0002; its height is zeroed so
        // that only the floor raycasts set y.
        v = tend_to * velocity * dt;
        v.y = 0;

        // Only the change in each shaker sample since last frame is added, turned from
        // runner-local space into a world direction, so the wobble acts as a per-frame delta
        // rather than an absolute offset.
        Vector3 diffForwardPos = p2 - shakerForwardPosOld;
        diffForwardPos = _runner.transform.TransformVector(diffForwardPos);

        Vector3 accumulateForwardPos = v + diffForwardPos;

        {
            Vector3 diffHeadPos = p0 - shakerHeadPosOld;
            diffHeadPos = _runner.transform.TransformVector(diffHeadPos);

            Vector3 accumulateHeadPos = v + diffHeadPos;

            Vector3 diffcenterPos = p1 - shakerCenterPosOld;
            diffcenterPos = _runner.transform.TransformVector(diffcenterPos);

            Vector3 accumulatecenterPos = v + diffcenterPos;

            Vector3 diffTailPos = p3 - shakerTailPosOld;
            diffTailPos = _runner.transform.TransformVector(diffTailPos);

            Vector3 accumulateTailPos = v + diffTailPos;

            {
                Vector3 newPos = Vector3.zero;

                Vector3 interpol = _Interpolation(_transform.position, _runner.trackPosition);
                interpol = Vector3.zero;

                {
                    //bodyPosition은 자동차 내부 로컬 공간이다.
                    //구해야하는 출력 공간은 로컬 공간의 부모인 트랙공간이다.
                    //따라서 로컬 공간을 월드 공간으로 바꾸고, 월드공간을 다시 트랙 공간으로 바꾸어야 한다.

                    //세로 축(forward) 이동방향(movement)을 구하기 위하여
                    //로컬공간=>트랙공간(transform)으로 보정한 값을 
                    //다시 트랙공간=>로컬공간(inverseTransform) 으로 변환하여 이동량을 구한다.
                    newPos = _runner.transform.InverseTransformVector(accumulatecenterPos);
                    // Each offset is accumulated in runner-local space and clamped every frame by
                    // _FixPosition, so however long the wobble runs it never leaves the track
                    // rectangle. The clamped offset is turned back to world space and added to the
                    // runner's centre, head or tail point.
                    accumulateAddCenterPos = _FixPosition(accumulateAddCenterPos + newPos);
                    _Owner.bodyPositions[1] = _runner.trackPosition + _runner.transform.TransformVector(accumulateAddCenterPos) - interpol;

                    newPos = _runner.transform.InverseTransformVector(accumulateHeadPos);
                    accumulateAddHeadPos = _FixPosition(accumulateAddHeadPos + newPos);
                    _Owner.bodyPositions[0] = _runner.head + _runner.transform.TransformVector(accumulateAddHeadPos) - interpol;

                    newPos = _runner.transform.InverseTransformVector(accumulateTailPos);
                    accumulateAddTailPos = _FixPosition(accumulateAddTailPos + newPos);
                    _Owner.bodyPositions[2] = _runner.tail + _runner.transform.TransformVector(accumulateAddTailPos) - interpol;

                    newPos = _runner.transform.InverseTransformVector(accumulateForwardPos);
                    accumulateAddFowardPos = _FixPosition(accumulateAddFowardPos + newPos);
                    _Owner.bodyFowardPosition = _runner.head + _runner.transform.TransformVector(accumulateAddFowardPos) - interpol;
                }
            }

            // Floor snapping runs only after all body points are set, and only for head, centre
            // and tail; the forward point keeps its computed height.
            _FixHeight();

            _Owner.headAngle = 0;
            // The change in Euler angles divided by dt gives degrees per second.
            _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
            _Owner.oldAngle = _transform.eulerAngles;

            // Two downward rays, 0.3 to either side and starting one unit up, measure the floor's
            // side slope. The incline is the atan of their height difference over the 0.6 spacing:
            // a 0.06 difference gives about 5.7 degrees. If either ray misses, the previous target
            // is kept.
            Ray leftRay = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
            Ray rightRay = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);
            RaycastHit leftHit, rightHit;
            if (Physics.Raycast(leftRay, out leftHit, 100.0f, 1 << LayerMask.NameToLayer("Floor")) &&
                 Physics.Raycast(rightRay, out rightHit, 100.0f, 1 << LayerMask.NameToLayer("Floor")))
            {
                _Owner.targetInclineAngle = Mathf.Atan2(leftHit.point.y - rightHit.point.y, 0.6f) * Mathf.Rad2Deg;
            }

            // SmoothDamp eases toward the target over about 0.15 s and keeps its velocity in the
            // tracker between frames.
            _Owner.currentInclineAngle = Mathf.SmoothDamp(_Owner.currentInclineAngle, _Owner.targetInclineAngle, ref _Owner.inclineAngleVelocity, 0.15f);
            Quaternion q = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up)
                * Quaternion.AngleAxis(_Owner.currentInclineAngle, Vector3.forward);

            // isFirstMove is passed by reference so that the first call places the body directly
            // and clears the flag.
            TraceTracker(_Owner.trackerRigidbody, ref _Owner.isFirstMove, q, Vector3.zero, Time.deltaTime);

            // Stored last, so the next frame measures its deltas from these samples.
            shakerForwardPosOld = p2;
            shakerHeadPosOld = p0;
            shakerTailPosOld = p3;
            shakerCenterPosOld = p1;

            oldPosition = _transform.position;
            oldFowardPosition = _Owner.bodyFowardPosition;

            _InterpolationAddPos();
        }
    }


    /// <summary>
    /// Places the rigidbody at the centre point, shifted along the drifted heading by 7.5% of the
    /// car half-length, and faces it along tail minus head, combined with the drift and incline
    /// rotation. After the first call it also sets velocity to the step needed to reach the target
    /// in dt: 0.1 units in 0.02 s gives 5 units per second.
    /// </summary>
    public override void TraceTracker(Rigidbody rb, ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt)
    {
        Vector3 halfLoc = (Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * _transform.forward * _runner.GetCarHalfLength() * 0.075f);      // 해킹으로 센터 맞추기..
        Vector3 newRot = _Owner.bodyPositions[2] - _Owner.bodyPositions[0];

        if (toTransform)
        {
            rb.transform.position = _Owner.bodyPositions[1] + halfLoc + addPos;
            // A zero head-to-tail vector leaves rotation untouched, because LookRotation needs a
            // non-zero direction.
            if (newRot.sqrMagnitude != 0)
            {
                rb.transform.rotation = Quaternion.LookRotation(newRot) * addRotation;
                rb.angularVelocity = Vector3.zero;
            }

            toTransform = false;
        }
        else
        {
            rb.transform.position = _Owner.bodyPositions[1] + halfLoc + addPos;
            rb.velocity = ((_Owner.bodyPositions[1] + halfLoc + addPos) - rb.position) / dt;

            if (newRot.sqrMagnitude != 0)
            {
                rb.rotation = Quaternion.LookRotation(newRot) * addRotation;
                rb.angularVelocity = Vector3.zero;
            }
        }
    }


    /// <summary>
    /// The push falls off with the square root of the remaining overlap. With both radii at 2, a
    /// boid 1 unit away gets 1-1/4=0.75, a scaler of about 0.87 and a push of about 61; at 4 units
    /// or more the push is zero. Boids that coincide get a random horizontal push instead of
    /// dividing by zero.
    /// </summary>
    private Vector3 GetSeparationVector(Tracker target)
    {
        Vector3 diff = _transform.position - target.transform.position;
        float diffLen = diff.magnitude;
        float scaler = Mathf.Sqrt(Mathf.Clamp01(1.0f - diffLen / (target.collisionRadius + this.collisionRadius)));

        if (diffLen == 0.0f)
        {
            return new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0.0f, UnityEngine.Random.Range(-1.0f, 1.0f));
        }

        return diff * (repulsiveRatio * scaler / diffLen);
    }

    /// <summary>
    /// Returns true with a pull toward limit once myPos has passed it on x or z, in the direction
    /// selected by underZeroPos; the pull's length is capped at 1.
    /// </summary>
    private bool GetCageVector(Vector3 limit, Vector3 myPos, bool underZeroPos, out Vector3 outVector)
    {
        Vector3 diff = limit - myPos;
        float diffLen = diff.magnitude;

        float maxLimit = 1.0f;
        float cageScaler = 5.0f;

        if ((underZeroPos && (diff.x > 0.0f || diff.z > 0.0f))
            || (!underZeroPos && (diff.x < 0.0f || diff.z < 0.0f)))
        {
            float cageRatio = diffLen;

            if (cageRatio > maxLimit)
                cageRatio = maxLimit;
            if (cageRatio > cageScaler)
                cageRatio = cageScaler;

            outVector = diff.normalized * cageRatio;

            return true;
        }

        outVector = Vector3.zero;
        return false;
    }

    /// <summary>
    /// A ratio of 1 gives oldPos and 0 gives newPos; with interpolation off, newPos comes back at
    /// once.
    /// </summary>
    private Vector3 _Interpolation(Vector3 oldPos, Vector3 newPos)
    {
        if (!interpolation)
            return newPos;

        return Vector3.Lerp(newPos, oldPos, interpolationRatio);
    }

    /// <summary>
    /// Casts down from one unit above each of the head, centre and tail points and sets its y to
    /// the floor hit within 100 units.
    /// </summary>
    void _FixHeight()
    {
        RaycastHit hit;
        Ray ray = new Ray();

        ray.direction = Vector3.up * -1.0f;

        int layerMask = 1 << LayerMask.NameToLayer("Floor");


        for (int i = 0; i < 3; i++)
        {
            ray.origin = new Vector3(_Owner.bodyPositions[i].x, _Owner.bodyPositions[i].y + 1.0f, _Owner.bodyPositions[i].z);
            Physics.Raycast(ray, out hit, 100f, layerMask);
            _Owner.bodyPositions[i].y = hit.point.y;
        }
    }

    /// <summary>
    /// Clamps a runner-local offset to the track. x stays between the local x of the left and right
    /// edge points, swapped if they come reversed, and z stays within half of trackRectHeight
    /// either way; a height of 4 limits z to -2 through 2.
    /// </summary>
    private Vector3 _FixPosition(Vector3 inWorldPos)
    {
        Vector3 ret = inWorldPos;

        Vector3 rightPos = Vector3.zero;
        Vector3 leftPos = Vector3.zero;

        float rectR;
        float rectL;
        float rectH = _Owner.runner.trackRectHeight * 0.5f;
        float rectE = -rectH;

        {
            rectR = _Owner.runner.transform.InverseTransformPoint(_runner.trackRightPosition).x;
            rectL = _Owner.runner.transform.InverseTransformPoint(_runner.trackLeftPosition).x;
        }


        if (rectR < rectL)
        {
            float temp = rectL;
            rectL = rectR;
            rectR = temp;
        }

        if (ret.x > rectR)
        {
            ret.x = rectR;
        }
        else if (ret.x < rectL)
        {
            ret.x = rectL;
        }

        if (ret.z > rectH)
        {
            ret.z = rectH;
        }
        else if (ret.z < rectE)
        {
            ret.z = rectE;
        }

        return ret;
    }
}
