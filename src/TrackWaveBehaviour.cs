/*
 * Moves a tracker that chases along the runner's track from a spawn offset, and hands off to the
 * squid behaviour when it arrives. InitSpawnPos sets the chase time ahead of or behind the runner,
 * and UpdateChaseTime counts it toward zero each frame. FrameMove samples three track points
 * around the resulting goal and pushes them apart from other boids. It then drops them onto the
 * floor and places the rigidbody through TraceTracker. When the goal reaches zero, the owner
 * switches to SQUID.
 */
using System;
using UnityEngine;

public class TrackWaveBehaviour : TrackBehaviourBase
{


    Vector3 startPos = Vector3.zero;

    Vector3  initialPosition = Vector3.zero;
    Vector3 oldPosition = Vector3.zero;
    Vector3 oldFowardPosition;
    public bool bfixedAnchor;
    Vector3 accumulateAddPos = Vector3.zero;
    public Shaker shakerPos = new Shaker();
    public float velocity = 0.1f;
    public float repulsiveRatio = 70f;
    public float collisionRadius = 2f;
    private float tailTime = 0.1f;

    Vector3 interpolationPos = Vector3.zero;
    float interpolationTime = 5f;
    float interpolationRatio = 1f;
    Vector3 interpolationPosNow = Vector3.zero;

    float distFromTrackPos = 10f;
    float chaseTimeGoal;
    float chaseTimeNow;
    float chaseGoal;

    public void UpdateChaseTime()
    {
        if(_player.isBackPos)
        {
            chaseTimeNow -= Time.deltaTime;
            if(chaseTimeNow <= 0)
            {
                chaseTimeNow = 0;
            }
        }
        else
        {
            chaseTimeNow += Time.deltaTime;
            // Both branches end at zero. Behind the runner the count falls from +goal, and in
            // front it rises from -goal.
            if(chaseTimeNow >= 0)
            {
                chaseTimeNow = 0;
            }
        }
        // chaseGoal eases from the spawn offset to zero, moving fast at first and then slowing.
        // For example, with goal 10: now 10 gives 10, now 7.5 gives (1 - sqrt(0.25)) * 10 = 5, and
        // now 0 gives 0. chaseTimeGoal must not be zero.
        chaseGoal = (1 - Mathf.Sqrt((chaseTimeGoal - chaseTimeNow) / chaseTimeGoal)) * chaseTimeGoal;

    }

    void Awake()
    {
        // InitPos reads _transform and _runner, so both must already be set when Awake runs.
        InitPos();

        shakerPos.amount = 2.0f;
        shakerPos.octave = 1;
        shakerPos.frequency = 0.05f;
    }
    public void InitPos()
    {
        initialPosition = _transform.localPosition;
        oldPosition = _transform.position;
        interpolationPos = _transform.position - _runner.transform.position;
        interpolationRatio = 1;
    }
    public override void FrameMove(float dt)
    {
        if(_runner == null)
        {
            return;
        }
        Vector3 diffVec = _Owner.runner.transform.position - _transform.position;
        UpdateChaseTime();

        // Reaching exactly zero ends the chase. The owner switches to squid mode and the rest of
        // the frame is skipped.
        if(chaseGoal == 0)
        {
            _Owner.SetBehaviour(MAFIA.BATTLE_TRACK_MOVEMENT_TYPE.SQUID);
            return;
        }

        Vector3 CollisionForce = Vector3.zero;
        var listBoids = _runner.carPathManager.boids;
        foreach (var boidIter in listBoids) //plane collision
        {
            if (false == boidIter.Value.gameObject.activeSelf)
            {
                continue;
            }
            if(boidIter.Value.gameObject == _Owner.gameObject)
            {
                continue;
            }
            // Unlike squid mode, every other active boid pushes here, with no player id or
            // collisionWithBoid filter.
            CollisionForce += GetSeparationVector(boidIter.Value);
        }

        // The push builds up across frames and is flattened, so the tracker keeps its sideways
        // offset from the track line after separating.
        Vector3 addPos = CollisionForce * (velocity * Time.deltaTime);
        accumulateAddPos += addPos;
        accumulateAddPos.y = 0;
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
        _Owner.oldAngle = _transform.eulerAngles;
        // Head, centre and tail sample the track one unit ahead of, at, and one unit behind the
        // goal, each shifted by the built-up push.
        _Owner.bodyPositions[0] = _Owner.runner.GetTrackPosition(chaseGoal + 1.0f) + accumulateAddPos;
        _Owner.bodyPositions[1] = _Owner.runner.GetTrackPosition(chaseGoal) + accumulateAddPos;
        _Owner.bodyPositions[2] = _Owner.runner.GetTrackPosition(chaseGoal - 1.0f) + accumulateAddPos;

        _FixHeight();


        _Owner.headAngle = 0;
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
        _Owner.oldAngle = _transform.eulerAngles;

        Ray LeftRay = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
        Ray RightRay = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);
        RaycastHit Lhit, Rhit;

        if (Physics.Raycast(LeftRay, out Lhit, 100, 1 << LayerMask.NameToLayer("Floor"))
            && Physics.Raycast(RightRay, out Rhit, 100, 1 << LayerMask.NameToLayer("Floor")))
        {
            _Owner.targetInclineAngle = Mathf.Atan2(Lhit.point.y - Rhit.point.y, 0.6f) * Mathf.Rad2Deg;
        }

        _Owner.currentInclineAngle = Mathf.SmoothDamp(
        _Owner.currentInclineAngle,
        _Owner.targetInclineAngle,
        ref _Owner.inclineAngleVelocity,
        0.15f
        );
        // Unlike squid mode, no steering roll is added. The rotation is only drift yaw and floor
        // incline.
        var tilt = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * Quaternion.AngleAxis(_Owner.currentInclineAngle, Vector3.forward);


        // This passes Time.deltaTime, not the dt given to FrameMove.
        TraceTracker(_Owner.trackerRigidbody, ref _Owner.isFirstMove, tilt, Vector3.zero, Time.deltaTime);

        oldPosition = _transform.position;
        oldFowardPosition = _Owner.bodyFowardPosition;
    }
    public override void TraceTracker(Rigidbody rb, 
        ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt)
    {
        Vector3 carDriftAdd = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up)
            * _transform.forward * _runner.GetCarHalfLength() * 0.075f;

        var fowardPos = _Owner.bodyPositions[2] - _Owner.bodyPositions[0];
        // On the first move the body is placed directly and the flag is cleared. After that the
        // rigidbody is given a velocity that covers the remaining gap in dt.
        if (toTransform)
        {
            rb.transform.position = _Owner.bodyPositions[1] + carDriftAdd + addPos;
            _transform.position = _Owner.bodyPositions[1] + carDriftAdd + addPos;

            if (fowardPos.sqrMagnitude != 0.0f)
            {
                rb.transform.rotation = Quaternion.LookRotation(fowardPos) * addRotation;
                rb.angularVelocity = Vector3.zero;
            }
            toTransform = false;
        }
        else
        {
            rb.transform.position = _Owner.bodyPositions[1] + carDriftAdd + addPos;

            // For example, a gap of 0.5 units with dt 0.02 gives a velocity of 25 units per
            // second.
            rb.velocity = ((_Owner.bodyPositions[1] + carDriftAdd + addPos) - rb.position) / dt;
            if (fowardPos.sqrMagnitude != 0.0f)
            {
                rb.rotation = (Quaternion.LookRotation(fowardPos) * addRotation);
                rb.angularVelocity = Vector3.zero;
            }
        }
    }
    private Vector3 GetSeparationVector(Tracker target)
    {
        var diff = _transform.position - target.transform.position;
        var distance = diff.magnitude;
        // scale is the square root of the overlap fraction: 1 at contact and 0 at or beyond the
        // sum of the radii. For example, radii of 2 and 2 at distance 2 give sqrt(0.5), about
        // 0.71, so the push is about 49.5 along the unit direction.
        var scale = Mathf.Sqrt(Mathf.Clamp01(1f - distance / (target.collisionRadius + collisionRadius)));

        // Positions that coincide get a random horizontal push, because there is no direction to
        // divide by.
        if (distance == 0.0f)
            return new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));

        return diff * (repulsiveRatio * scale / distance);
    }
    void _FixHeight()
    {
        RaycastHit hit;
        Ray _ray;
        _ray = new Ray();
        _ray.direction = Vector3.up * -1.0f;
        int _layerMask = 1 << LayerMask.NameToLayer("Floor");

        // Casts a ray 100 long from 50 units above each body point and snaps that point's height
        // to the Floor hit.
        for (int i = 0; i < 3; ++i)
        {
            _ray.origin = new Vector3(_Owner.bodyPositions[i].x, _Owner.bodyPositions[i].y + 50, _Owner.bodyPositions[i].z);
            Physics.Raycast(_ray, out hit, 100, _layerMask);
            _Owner.bodyPositions[i].y = hit.point.y;
        }
    }
    /// <summary>
    /// Limits a vector to length 3. A squared length over 9 is rescaled, so (6,0,0) becomes
    /// (3,0,0).
    /// </summary>
    private Vector3 _FixPosition(Vector3 inWorldPos)
    {
        Vector3 outWorldPos = inWorldPos;

        var sqDist = outWorldPos.sqrMagnitude;
        if (sqDist > 9)
        {
            outWorldPos = outWorldPos.normalized * 3.0f;
        }

        return outWorldPos;
    }
    public void InitSpawnPos()
    {

        float _distFromTrackPos = distFromTrackPos;
        // Behind the runner the chase starts at +distFromTrackPos along the track. Otherwise it
        // starts at the negated value, for example -10.
        if (false == _player.isBackPos)
        {
            _distFromTrackPos *= -1;
        }
        chaseTimeGoal = _distFromTrackPos;
        chaseTimeNow = chaseTimeGoal;

        startPos = _Owner.runner.GetTrackPosition(chaseTimeGoal);

        _transform.position = startPos;
    }
}
