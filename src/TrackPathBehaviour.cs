/*
 * Keeps a tracker directly on its path runner. Each frame it may first compute a separation push
 * from nearby boids, then copies the runner's head, centre and tail into the owner's body
 * positions and derives roll from two floor raycasts. It places and rotates the transform itself
 * instead of driving the rigidbody. The push is applied in TraceTracker, so _CollisionMove runs
 * before _TrackMove in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;

public class TrackPathBehaviour : TrackBehaviourBase
{
    Vector3 collisionVec = Vector3.zero;

    public override BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.PATH; }

    public override void FrameMove(float dt)
    {
        if (!movementTrackOnly)
        {
            _CollisionMove();
        }
        _TrackMove(dt);
    }

    /// <summary>
    /// Compares the origin positions stored by each tracker's last TraceTracker call. Skipping
    /// boids with a smaller player_id means that in each pair with different ids only the lower-id
    /// tracker is pushed. Coincident origins push along world forward by the full overlap.
    /// </summary>
    void _CollisionMove()
    {
        collisionVec = Vector3.zero;
        foreach (KeyValuePair<int, Tracker> entry in _runner.carPathManager.boids)
        {
            if (!entry.Value.collisionWithBoid)
                continue;
            if (!entry.Value.gameObject.activeSelf)
                continue;
            if (entry.Value.gameObject == _Owner.gameObject)
                continue;
            if(entry.Value.owner.playerInfo.playerData.player_id < _Owner.owner.playerInfo.playerData.player_id)
            {
                continue;
            }
            var curColDistance = _originPos - entry.Value.trackBehaviour.OriginPos;

            var distance = entry.Value.collisionRadius + _Owner.collisionRadius - curColDistance.magnitude;

            if (0 < distance)
            {
                if (curColDistance.magnitude == 0f)
                    curColDistance = Vector3.forward * distance;
                else
                    curColDistance = curColDistance.normalized * distance;
                collisionVec += curColDistance;
            }
        }
        collisionVec.y = 0f;
    }

    void _TrackMove(float dt)
    {
        // Refresh angularVel in FrameMove
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
        _Owner.oldAngle = _transform.eulerAngles;

        _Owner.bodyPositions[0] = _runner.head;
        _Owner.bodyPositions[1] = _runner.transform.position;
        _Owner.bodyPositions[2] = _runner.tail;

        // check cur pos
        Ray ray_R = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
        Ray ray_L = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);

        RaycastHit hit_R, hit_L;
        if (Physics.Raycast(ray_R, out hit_R, 100, 1 << LayerMask.NameToLayer("Floor")) &&
            Physics.Raycast(ray_L, out hit_L, 100, 1 << LayerMask.NameToLayer("Floor")))
        {
            _Owner.targetInclineAngle = Mathf.Atan2(hit_R.point.y - hit_L.point.y, 0.6f) * 57.29578f;
            var materialType = hit_R.collider.gameObject.GetComponent<MaterialType>();
            if (materialType != null) {   
                MafiaCar mafiaCar = _player.GetCar();                
                mafiaCar.groundMaterial = materialType.materialType;
            }
        }
        _Owner.currentInclineAngle = Mathf.SmoothDamp(_Owner.currentInclineAngle, _Owner.targetInclineAngle, ref _Owner.inclineAngleVelocity, 0.15f);

        // Unlike the graph behaviour, the roll here is the floor incline alone, with no lean from
        // drift.
        var rot = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * Quaternion.AngleAxis(_Owner.currentInclineAngle, Vector3.forward);

        TraceTracker(rigidbody, ref _Owner.isFirstMove, rot, Vector3.zero, Time.deltaTime);
    }

    /// <summary>
    /// _originPos is saved before the collision push is added, so other trackers measure overlap
    /// against the unpushed centre. The first-move flag is cleared on every call.
    /// </summary>
    public override void TraceTracker(Rigidbody rb, ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt)
    {
        addPos += collisionVec;
        var driftOffset = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) * _transform.forward * _runner.GetCarHalfLength() * 0.075f;
        _originPos = _Owner.bodyPositions[1] + driftOffset;
        var deltaBodyOffset = _Owner.bodyPositions[2] - _Owner.bodyPositions[0];
        var fixPos = _originPos + addPos;
        _transform.position = fixPos;
        if (deltaBodyOffset.sqrMagnitude != 0)
        {
            _transform.rotation = Quaternion.LookRotation(deltaBodyOffset) * addRotation;
        }
        toTransform = false;
    }
}
