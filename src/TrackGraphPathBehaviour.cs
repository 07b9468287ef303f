/*
 * Drives a tracker that drifts around its path runner instead of sitting on it. Each frame a
 * GraphPositionMaker parented to the runner supplies an offset scaled to the track's left and
 * right widths. The tracker steps toward that offset at a capped speed, is pushed apart from other
 * boids and is held inside the track. The result goes into the owner's three body positions, which
 * floor raycasts then settle. TraceTracker turns those positions into a rigidbody velocity and
 * rotation. InitBehaviour must run before FrameMove, because it creates the maker and sets its
 * speed.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

public class TrackGraphPathBehaviour : TrackBehaviourBase
{
    protected GraphPositionMaker graphPosMaker;
    protected Vector3 lastGraphPos;
    protected Vector3 lastFollowTarget;
    protected Vector3 lastFollowMove;
    public Transform targetAgent;
    /// <summary>
    /// Offset of the tracker's centre from the runner; head and tail are shifted by it as well, and
    /// it keeps its last value on frames where CanMove is false.
    /// </summary>
    protected Vector3 lastPosition = Vector3.zero;

    public GraphPositionMaker GetGraphPositionMaker { get { return graphPosMaker; } }

    public override BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.GRAPH_PATH; }

    public override void InitBehaviour()
    {
        targetAgent = _runner.transform;
        lastPosition = _runner.transform.position - _Owner.bodyPositions[1];
        // The maker is created once and reused on later InitBehaviour calls; parenting it to the
        // runner with a reset local transform makes it ride along with the runner between updates.
        if (graphPosMaker == null)
        {
            var go = new GameObject("GraphPositionMaker");
            graphPosMaker = go.AddComponent<GraphPositionMaker>();
            var temp = _player.carSet.avatarCar.GetComponent<MafiaCar>();
            graphPosMaker.Initialize(Singleton<CEO>.Instance.startPoint, temp.carStat.NowCarStat.mobility);
            graphPosMaker.transform.parent = targetAgent;
            PluginUtil.InitLocalTransform(graphPosMaker.transform);
        }

        if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType() == MafiaPacket.BattleType.PVE_TableBattle)
        {
            var mafiaCar = _player.GetCar();
            if (mafiaCar.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GOLDTRUCK)
            {
                graphPosMaker.movement = 3f;
                graphPosMaker.speed = 3f;
                // The cast truncates the draw to 1 through 4, with 5 only if Random.Range returns
                // its upper bound exactly.
                graphPosMaker.tempRatio = (int)Random.Range(1f, 5f);
            }
            else
            {
                graphPosMaker.movement = 7f;
                graphPosMaker.speed = 5f;
                graphPosMaker.tempRatio = (int)Random.Range(1f, 5f);
            }
        }
        else
        {
            graphPosMaker.movement = 5f;
            graphPosMaker.speed = 5f;
            graphPosMaker.tempRatio = (int)Random.Range(1f, 5f);
        }
    }

    /// <summary>
    /// On the first move (toTransform true) both the transform and the rigidbody are placed
    /// directly and the flag is cleared. Afterwards only the transform is placed, and the rigidbody
    /// gets the velocity that reaches that point in dt.
    /// </summary>
    public override void TraceTracker(Rigidbody rb, ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt)
    {
        // Nudges the centre forward along the drift-rotated heading by 7.5% of the car's half
        // length.
        var driftOffset = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * _transform.forward * _runner.GetCarHalfLength() * 0.075f;
        var deltaBodyOffset = _Owner.bodyPositions[2] - _Owner.bodyPositions[0];
        if (toTransform)
        {
            _transform.position = _Owner.bodyPositions[1] + driftOffset + addPos;
            rb.transform.position = _Owner.bodyPositions[1] + driftOffset + addPos;

            // LookRotation needs a non-zero direction, so the rotation is left as it is when head
            // and tail coincide.
            if (deltaBodyOffset.sqrMagnitude != 0)
            {
                rb.transform.rotation = Quaternion.LookRotation(deltaBodyOffset) * addRotation;
                rb.angularVelocity = Vector3.zero;
            }
            toTransform = false;
        }
        else
        {
            _transform.position = _Owner.bodyPositions[1] + driftOffset + addPos;

            // Dividing the gap by dt makes the rigidbody cover it in one step of length dt. A NaN
            // result, such as 0/0 when dt is zero and the body is already in place, leaves the
            // velocity unchanged.
            var movement = (_transform.position - rb.position) / dt;
            if (!float.IsNaN(movement.x) &&
                !float.IsNaN(movement.y) &&
                !float.IsNaN(movement.z))
            {
                rb.velocity = movement;
            }
            else
            {
                MafiaDebug.Debug.Break();
            }
            if (deltaBodyOffset.sqrMagnitude != 0)
            {
                rb.rotation = Quaternion.LookRotation(deltaBodyOffset) * addRotation;
                rb.angularVelocity = Vector3.zero;
            }
        }
    }



    public override void FrameMove(float dt)
    {
        // Refresh angularVel in FrameMove
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
        _Owner.oldAngle = _transform.eulerAngles;


        // The left and right distances scale the graph offset's x and z separately. The left one
        // also sets the clamp, because _GetCollosionVectorWithTrackWidth halves the width * 2
        // passed to it.
        var vecToLeft = _runner.trackLeftPosition - _runner.trackPosition;
        var vecToRight = _runner.trackRightPosition - _runner.trackPosition;
        var width = vecToLeft.magnitude;
        var innerTrackWidth = vecToRight.magnitude;

        // Move
        if (CanMove())
        {
            lastGraphPos = graphPosMaker.GetNextGraph(dt);
            lastGraphPos.x = lastGraphPos.x * width;
            lastGraphPos.z = lastGraphPos.z * innerTrackWidth;

            var isPayerWave = _Owner.owner.state.GetState() == STATE_PAYER.WAVE ? true : false;
            

            if (!isPayerWave)
            {
                // TransformVector applies the runner's rotation and scale but not its position;
                // _GetFollowAgentMovement adds the position back.
                lastFollowTarget = _Owner.runner.transform.TransformVector(lastGraphPos);
                lastFollowMove = _GetFollowAgentMovement(lastFollowTarget);
                lastFollowMove += _GetCollosionVectorWithAgents(lastFollowMove);
                lastFollowMove = _GetCollosionVectorWithTrackWidth(lastFollowMove, width * 2);
                lastPosition = lastFollowMove - _runner.transform.position;
            }
            else
            {
                // In the WAVE state the target collapses onto the runner, and other agents push
                // only sideways through _GetEscapenVectorWithAgents instead of the grade-filtered
                // push.
                lastGraphPos = Vector3.zero;
                lastFollowTarget = _Owner.runner.transform.TransformVector(lastGraphPos);
                lastFollowMove = _GetFollowAgentMovement(lastFollowTarget);
                lastFollowMove += _GetEscapenVectorWithAgents(lastFollowMove);
                lastFollowMove = _GetCollosionVectorWithTrackWidth(lastFollowMove, width * 2);
                lastPosition = lastFollowMove - _runner.transform.position;
            }

            
            // Storing the result on the maker makes it the start point of the next frame's capped
            // step.
            graphPosMaker.transform.position = lastFollowMove;
        }

        _Owner.bodyPositions[0] = _runner.head + lastPosition;
        _Owner.bodyPositions[1] = graphPosMaker.transform.position;
        _Owner.bodyPositions[2] = _runner.tail + lastPosition;

        // check cur pos
        Ray ray_R = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
        Ray ray_L = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);

        RaycastHit hit_R, hit_L;
        // Two floor rays 0.6 apart across the car give the roll. A right hit 0.06 higher than the
        // left gives atan2(0.06, 0.6) ≈ 5.7 degrees, where 57.29578 converts radians to degrees.
        if (Physics.Raycast(ray_R, out hit_R, 100, 1 << LayerMask.NameToLayer("Floor")) &&
            Physics.Raycast(ray_L, out hit_L, 100, 1 << LayerMask.NameToLayer("Floor")))
        {
            _Owner.targetInclineAngle = Mathf.Atan2(hit_R.point.y - hit_L.point.y, 0.6f) * 57.29578f;

            // fix incline Y
            var avgPointY = (hit_R.point.y + hit_L.point.y) * 0.5f;
            // Snaps the centre to the average floor height and shifts head and tail by the same
            // amount, which keeps the body's pitch.
            var moveY = _Owner.bodyPositions[1].y - avgPointY;
            _Owner.bodyPositions[1].y = avgPointY;
            _Owner.bodyPositions[0].y -= moveY;
            _Owner.bodyPositions[2].y -= moveY;

            var materialType = hit_R.collider.gameObject.GetComponent<MaterialType>();
            if (materialType != null)
            {
                MafiaCar mafiaCar = _player.GetCar();
                mafiaCar.groundMaterial = materialType.materialType;
            }
        }
        _Owner.currentInclineAngle = Mathf.SmoothDamp(_Owner.currentInclineAngle, _Owner.targetInclineAngle, ref _Owner.inclineAngleVelocity, 0.15f);

        Quaternion rot = Quaternion.identity;
        // A spinning car leans by 0.6 of its drift angle instead of 0.3, on top of the floor
        // incline.
        if (_runner.isSpin)
        {
            rot = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * Quaternion.AngleAxis(_Owner.currentInclineAngle + 0.6f * _runner.currentDriftAngle, Vector3.forward);

        }
        else
        {
            rot = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * Quaternion.AngleAxis(_Owner.currentInclineAngle + 0.3f * _runner.currentDriftAngle, Vector3.forward);
        }
       

        _Owner.headAngle = _runner.currentDriftAngle;

        TraceTracker(rigidbody, ref _Owner.isFirstMove, rot, Vector3.zero, Time.deltaTime);
    }

    /// <summary>
    /// Sums the radius overlap with each active other boid whose collisionGrade is not below this
    /// tracker's, pushing away from it, so of two boids with different grades only the lower-grade
    /// one yields. Radii 1 and 1 at 1.5 apart give a 0.5 push. Coincident positions push along
    /// world forward, and height is dropped.
    /// </summary>
    protected Vector3 _GetCollosionVectorWithAgents(Vector3 myPos)
    {
        var retVal = Vector3.zero;

        foreach (KeyValuePair<int, Tracker> entry in _runner.carPathManager.boids)
        {
            if (_Owner.collisionGrade > entry.Value.collisionGrade) continue;
            if (!entry.Value.gameObject.activeSelf) continue;
            if (entry.Value.gameObject == _Owner.gameObject) continue;

            var curColDistance = myPos - entry.Value.transform.position;

            var distance = entry.Value.collisionRadius + _Owner.collisionRadius - curColDistance.magnitude;

            if (curColDistance.sqrMagnitude == 0f)
                curColDistance = Vector3.forward;
            curColDistance = curColDistance.normalized;
            curColDistance *= distance;
            if (0 < distance)
            {
                retVal += curColDistance;
            }
        }
        retVal.y = 0f;

        return retVal;
    }

    /// <summary>
    /// Uses the same overlap sum without the grade filter. It then cuts the sum in this tracker's
    /// local space down to its sideways part, sets z to a fixed 0.01, and converts back to world
    /// space.
    /// </summary>
    protected Vector3 _GetEscapenVectorWithAgents(Vector3 myPos)
    {
        var retVal = Vector3.zero;

        foreach (KeyValuePair<int, Tracker> entry in _runner.carPathManager.boids)
        {
            if (!entry.Value.gameObject.activeSelf) continue;
            if (entry.Value.gameObject == _Owner.gameObject) continue;

            var curColDistance = myPos - entry.Value.transform.position;

            var distance = entry.Value.collisionRadius + _Owner.collisionRadius - curColDistance.magnitude;

            if (curColDistance.sqrMagnitude == 0f)
                curColDistance = Vector3.forward;
            curColDistance = curColDistance.normalized;
            curColDistance *= distance;
            if (0 < distance)
            {
                retVal += curColDistance;
            }
        }
        retVal.y = 0f;

        retVal = _transform.InverseTransformVector(retVal);
        retVal.z = 0f;
        retVal.y = 0f;
        if(retVal.z == 0f) { retVal.z = 0.01f; }
        

        retVal = _transform.TransformVector(retVal);

        return retVal;
    }

    /// <summary>
    /// Works in the runner's local space. x is clamped to ±trackWidth / 2, and past half that range
    /// it is also pulled inward by deltaTime × ratio, where ratio climbs from 0 to 1 across the
    /// outer half. With a range of 2 and x at 1.5 the ratio is 0.5, so at deltaTime 0.02 x becomes
    /// 1.49. The input's world y is kept.
    /// </summary>
    protected Vector3 _GetCollosionVectorWithTrackWidth(Vector3 newPos, float trackWidth)
    {
        var moveableRange = trackWidth * 0.5f;

        var retVal = Vector3.zero;
        var offsetPos = newPos - _runner.transform.position;
        retVal = _Owner.runner.transform.InverseTransformVector(offsetPos);

        var curX = retVal.x;
        if (retVal.x > moveableRange)
        {
            curX = moveableRange;
        }
        else if (retVal.x < -moveableRange)
        {
            curX = -moveableRange;
        }

        var slowableX = moveableRange * 0.5f;
        var slowRangeX = moveableRange;
        var tempAbsX = Mathf.Abs(curX);
        var xmaxSpeed = 1f;
        var xRatio = 0f;
        if (moveableRange != 0f && tempAbsX > slowableX)
        {
            xRatio = (tempAbsX - slowableX) / (slowRangeX - slowableX);
            tempAbsX = Time.deltaTime * xmaxSpeed * xRatio;
            if (tempAbsX > slowRangeX - slowableX)
            {
                tempAbsX = slowRangeX - slowableX;
            }
            if (curX > 0)
            {
                curX -= tempAbsX;
            }
            else
            {
                curX += tempAbsX;
            }
        }
        retVal.x = curX;
        retVal = _Owner.runner.transform.TransformVector(retVal) + _runner.transform.position;
        retVal.y = newPos.y;

        return retVal;
    }

    /// <summary>
    /// Steps from the maker's position toward the runner plus the target offset by at most speed ×
    /// deltaTime. With speed 5 at 0.02 s that is 0.1 per frame, and the step stops exactly on a
    /// closer target.
    /// </summary>
    protected Vector3 _GetFollowAgentMovement(Vector3 followTarget)
    {
        var ap = graphPosMaker.transform.position;
        var bp = _runner.transform.position + followTarget;

        var dir = bp - ap;
        // Length to the target, capped at the step of speed * deltaTime.
        var distance = dir.magnitude;
        dir.Normalize();

        var movement = dir * Time.deltaTime * graphPosMaker.speed;
        if (distance > movement.magnitude)
            distance = movement.magnitude;

        return ap + dir * distance;
    }

    /// <summary>
    /// Movement freezes while a main shooter exists and is not crouched; with no shooter the
    /// tracker always moves.
    /// </summary>
    bool CanMove()
    {
        if (_player.GetMainShooter() && !_player.GetMainShooter().crouched)
            return false;
        return true;
    }
}
