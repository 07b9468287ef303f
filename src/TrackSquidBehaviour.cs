/*
 * Moves a tracker in squid mode. Each FrameMove can drive a zone offset from
 * SquidZoneMovementPositiontGenerator. It then pushes the tracker out of overlapping boids and
 * measures its local movement since the last frame. Last, it sets body points, incline, drift and
 * tilt, and places the transform through TraceTracker. State is shared with the runner and the
 * owner tracker: the runner's trackPosZone, currentDriftAngle, head and tail feed the owner's
 * bodyPositions and angles. InitBehaviour must run before FrameMove so the generator, car stat and
 * start positions are set.
 */
using System;
using UnityEngine;
using MAFIA;

public class TrackSquidBehaviour : TrackBehaviourBase
{
    SquidZoneMovementPositiontGenerator squidPlayer = new SquidZoneMovementPositiontGenerator();
    private Vector3 _oldPos;
    private Vector3 _newPos;
    private Vector3 _Movement;
    private float _sideDir;
    private float _movent;
    private float _oldRotZ;
    private float _rotZ;
    private float _sideRatio;

    public float ratioX = 6000f;
    public float ratioY = 600f;
    public float timeRatio = 0.033f;

    Vector3 collisionVec = Vector3.zero;
    public override BATTLE_TRACK_MOVEMENT_TYPE GetType()
    {
        return BATTLE_TRACK_MOVEMENT_TYPE.SQUID;
    }
    public override void SetSidePosition(bool side)
    {
        base.SetSidePosition(side);
        if(side)
        {
            // A side position picks a random side, either -1 or 1.
            _sideDir = UnityEngine.Random.Range(0,2) == 0 ? -1f : 1f;
        }
        // Resetting the ratio makes _ZoneMove blend from the side offset back to the generator
        // path over one second.
        _sideRatio = 0;
    }
    public override void InitBehaviour()
    {

        squidPlayer.Init(this);

        SetMobility();

        _originPos = _transform.position;
        _newPos = _transform.position;
        _oldPos = _newPos;
    }
    public void SetMobility()
    {
        var car = _player.GetCar();
        _runner.stat = car.carStat;
    }
    //실제 게임에서의 실제맵의 크기를 구하기 위한 함수.
    public Vector2 GetZoneRect()
    {
        return _runner.GetZoneRect();
    }
    public override void FrameMove(float dt)
    {
        _newPos = _transform.position;

        // The order matters. The zone offset and collision push are computed before _TrackMove
        // uses them through TraceTracker, and _oldPos is updated last so the next frame's movement
        // delta is correct.
        if(!movementTrackOnly)
        _ZoneMove(dt);

        _CollisionMove();
        _RotateMovement();
        _TrackMove(dt);

        _oldPos = _newPos;

    }
    void _CollisionMove()
    {
        collisionVec = Vector3.zero;
        var listBoids = _runner.carPathManager.boids;
        foreach (var boidIter in listBoids) //plane collision
        {
            if(false == boidIter.Value.collisionWithBoid) continue;
            if(false == boidIter.Value.gameObject.activeSelf) continue;
            if(boidIter.Value.gameObject == _Owner.gameObject) continue;
            // Boids with a lower player id are skipped. In each overlapping pair only the tracker
            // with the lower id moves away, and when the ids are equal both move.
            if(boidIter.Value.owner.playerInfo.playerData.player_id < _Owner.owner.playerInfo.playerData.player_id) continue;

            float a;
            Vector3 b = _originPos - boidIter.Value.trackBehaviour.OriginPos;
            float Pos2D = b.magnitude;

            // a is the overlap depth. For example, radii of 2 and 2 at distance 3 give a push of 1
            // along the separating direction.
            a = boidIter.Value.collisionRadius + _Owner.collisionRadius - Pos2D;
            if(0 < a)
            {
                // Centres at exactly the same point have no direction, so the push goes along
                // world forward.
                if(Pos2D == 0.0f)
                    b = Vector3.forward * a;
                else
                {
                    b = b.normalized * a;
                }
                collisionVec += b;
            }
        }

        // Flattened so the collision push never lifts or sinks the tracker.
        collisionVec.y = 0;
    }
    public override void TraceTracker(Rigidbody rb, 
        ref bool toTransform, Quaternion addRotation, Vector3 addPos, float dt)
    {
        // The collision push is added here because FrameMove passes Vector3.zero as addPos.
        addPos += collisionVec;

        // Moves the position forward along the drifted heading by 7.5% of half the car's length.
        Vector3 carDriftAdd = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up)
            * _transform.forward * _runner.GetCarHalfLength() * 0.075f;

         _originPos = _Owner.bodyPositions[1] + carDriftAdd;


        var fowardPos = _Owner.bodyPositions[2] - _Owner.bodyPositions[0];
        var dst = _originPos + addPos;
        _transform.position = dst;

        // A zero vector for LookRotation is skipped, and the previous rotation stays.
        if (fowardPos.sqrMagnitude != 0.0f)
        {
            _transform.rotation = Quaternion.LookRotation(fowardPos) * addRotation;
        }
        // The ref flag is always cleared, and the rigidbody takes the runner's velocity.
        toTransform = false;
        rb.velocity = _Owner.runner.velocity;
    }
    void _ZoneMove(float dt)
    {
        squidPlayer.Update(dt);

        if(_SidePos)
        {
            _runner.trackPosZone.AddPos.x = _sideDir;
            _runner.trackPosZone.AddPos.y = 0;
        }
        else
        {

            // _sideRatio grows by dt up to 1, fading from the side offset to the generator's
            // position over one second. For example, at 0.25 the x offset is a quarter generator
            // value and three quarters _sideDir.
            _sideRatio += dt;

            if(_sideRatio > 1) _sideRatio = 1f;

            _runner.trackPosZone.AddPos.x = squidPlayer.GetPosX() * _sideRatio + _sideDir * (1f - _sideRatio);
            _runner.trackPosZone.AddPos.y = squidPlayer.GetPosY() * _sideRatio;
        }

    }

    void _RotateMovement()
    {
        _Movement = _newPos - _oldPos;
        // Converted into the player's local space, so x holds the sideways movement that drives
        // drift.
        _Movement = _player.transform.InverseTransformVector(_Movement);

    }
    void _TrackMove(float dt)
    {
        // This divides by dt, so dt must not be zero.
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle)/dt;
        _Owner.oldAngle = _transform.eulerAngles;
        _Owner.bodyPositions[0]= _runner.head;
        _Owner.bodyPositions[1] = _runner.transform.position;
        _Owner.bodyPositions[2]= _runner.tail;
        // The two rays sit 0.3 units to each side, 0.6 apart, which matches the 0.6 base used in
        // Atan2 to get the roll angle.
        Ray LeftRay = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
        Ray RightRay = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);
        RaycastHit Lhit, Rhit;

        // The incline target and ground material change only when both rays hit the Floor layer.
        // Otherwise the last target is kept.
        if (Physics.Raycast(LeftRay, out Lhit, 100, 1 << LayerMask.NameToLayer("Floor"))
            && Physics.Raycast(RightRay, out Rhit, 100, 1 << LayerMask.NameToLayer("Floor")))
        {
            _Owner.targetInclineAngle = Mathf.Atan2(Lhit.point.y - Rhit.point.y, 0.6f) * Mathf.Rad2Deg;
            MaterialType hitItem = Lhit.collider.gameObject.GetComponent<MaterialType>();
            if (hitItem != null)
            {
                var car = _player.GetCar();
                car.groundMaterial = hitItem.materialType;
            }
        }

        _Owner.currentInclineAngle = Mathf.SmoothDamp(
        _Owner.currentInclineAngle,
        _Owner.targetInclineAngle,
        ref _Owner.inclineAngleVelocity,
        0.15f
        );
        float tilt = _Owner.currentInclineAngle;

        if (_EnableCarRot && false == _Owner.owner.playerInfo.playerData.controlledTarget)
        {
            // Sideways movement is smoothed and turned into drift at ratioY degrees per unit.
            // While spinning, the drift input and roll are zeroed.
            if(false == _runner.isSpin)
            {
                _movent = Mathf.Lerp(_movent, _Movement.x, Mathf.Clamp01(timeRatio));
                _runner.currentDriftAngle += _movent * ratioY;
            }
            else
            {
                _movent = 0f;
                _rotZ = 0;
            }

            _rotZ += - _movent;
            _rotZ = Mathf.Lerp(_oldRotZ, _rotZ, Mathf.Clamp01(timeRatio));
            // Drift stays between -45 and 45 degrees, and the steering roll adds at most 20
            // degrees either way.
            _runner.currentDriftAngle = Mathf.Clamp(_runner.currentDriftAngle, -45f, 45f);
            tilt += Mathf.Clamp( -_rotZ * ratioX,-20,20);
        }

        var playerCar = _player.GetCar();
        if(null != playerCar)
        {
            tilt += playerCar.forwardRot;
        }
        // The total tilt (incline, plus roll, plus the car's forwardRot) is limited to 60 degrees
        // either way.
        tilt = Mathf.Clamp(tilt,-60,60);
        var rotation = Quaternion.AngleAxis(_runner.currentDriftAngle, Vector3.up) 
            * Quaternion.AngleAxis(tilt, Vector3.forward);
        _Owner.headAngle = _runner.currentDriftAngle;

        // The owner's isFirstMove is passed by ref, and TraceTracker clears it.
        TraceTracker(rigidbody, ref _Owner.isFirstMove, rotation, Vector3.zero, dt);
        
        // These values become the starting point for the next frame's lerp.
        _oldRotZ = _rotZ;
        _rotZ = _movent;
    }

}
