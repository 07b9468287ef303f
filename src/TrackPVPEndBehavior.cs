/*
 * Ends a PVP round by reusing the base graph-path steering while turning the car 90 degrees over
 * two seconds. A player in the back position keeps the normal graph movement until its passed time
 * exceeds the first opposing player's by 0.5 seconds; other players start the turn at once. The
 * end phase ignores CanMove and the WAVE state and skips ground-material detection. It stops
 * updating entirely once accTime reaches playTime.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class TrackPVPEndBehavior : TrackGraphPathBehaviour
{
    const float playTime = 2f; //second

    float accTime;
    CarPathRunner enemyRunner;

    public override BATTLE_TRACK_MOVEMENT_TYPE GetType() { return BATTLE_TRACK_MOVEMENT_TYPE.PVP_END; }

    /// <summary>
    /// Sets the maker up as the base class does, except speed and movement are always 5 whatever
    /// the battle type.
    /// </summary>
    public override void InitBehaviour()
    {
        targetAgent = _runner.transform;
        lastPosition = _runner.transform.position - _Owner.bodyPositions[1];
        if (graphPosMaker == null)
        {
            var go = new GameObject("GraphPositionMaker");
            graphPosMaker = go.AddComponent<GraphPositionMaker>();
            var temp = _player.carSet.avatarCar.GetComponent<MafiaCar>();
            graphPosMaker.Initialize(Singleton<CEO>.Instance.startPoint, temp.carStat.NowCarStat.mobility);
            graphPosMaker.transform.parent = targetAgent;
            PluginUtil.InitLocalTransform(graphPosMaker.transform);
        }

        graphPosMaker.movement = 5f;
        graphPosMaker.speed = 5f;
        graphPosMaker.tempRatio = (int)Random.Range(1f, 5f);

        if (_player.isBackPos)
        {
            // Takes the first player from GetOtherTeamPlayers. enemyRunner stays null for players
            // not in the back position, which turns off the wait in FrameMove.
            var enemyPlayer = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(_player.playerInfo.playerData.team, false)[0];
            enemyRunner = enemyPlayer.tracker.runner;
        }
    }

    public override void FrameMove(float dt)
    {
        // Block until enemy player is running longer than me
        if (null != enemyRunner && _runner.carPathManager.passedTime < enemyRunner.carPathManager.passedTime + 0.5f)
        {
            base.FrameMove(dt);
            return;
        }

        // Done
        if (accTime >= playTime) return;

        // Calculate ratio
        var ratio = accTime / playTime;


        // Refresh angularVel in FrameMove
        _Owner.angularVel = (_transform.eulerAngles - _Owner.oldAngle) / dt;
        _Owner.oldAngle = _transform.eulerAngles;

        var vecToLeft = _runner.trackLeftPosition - _runner.trackPosition;
        var vecToRight = _runner.trackRightPosition - _runner.trackPosition;
        var width = vecToLeft.magnitude;
        var innerTrackWidth = vecToRight.magnitude;

        lastGraphPos = graphPosMaker.GetNextGraph(dt);
        lastFollowTarget = _Owner.runner.transform.TransformVector(lastGraphPos);
        lastFollowMove = _GetFollowAgentMovement(lastFollowTarget);
        lastFollowMove += _GetCollosionVectorWithAgents(lastFollowMove);
        lastFollowMove = _GetCollosionVectorWithTrackWidth(lastFollowMove, width * 2);
        lastPosition = lastFollowMove - _runner.transform.position;

        graphPosMaker.transform.position = lastFollowMove;

        _Owner.bodyPositions[0] = _runner.head + lastPosition;
        _Owner.bodyPositions[1] = graphPosMaker.transform.position;
        _Owner.bodyPositions[2] = _runner.tail + lastPosition;

        // check cur pos
        Ray ray_R = new Ray(_transform.position + _transform.right * 0.3f + Vector3.up, Vector3.down);
        Ray ray_L = new Ray(_transform.position + _transform.right * -0.3f + Vector3.up, Vector3.down);

        RaycastHit hit_R, hit_L;
        if (Physics.Raycast(ray_R, out hit_R, 100, 1 << LayerMask.NameToLayer("Floor")) &&
            Physics.Raycast(ray_L, out hit_L, 100, 1 << LayerMask.NameToLayer("Floor")))
        {
            _Owner.targetInclineAngle = Mathf.Atan2(hit_R.point.y - hit_L.point.y, 0.6f) * 57.29578f;

            // fix incline Y
            var avgPointY = (hit_R.point.y + hit_L.point.y) * 0.5f;
            var moveY = _Owner.bodyPositions[1].y - avgPointY;
            _Owner.bodyPositions[1].y = avgPointY;
            _Owner.bodyPositions[0].y -= moveY;
            _Owner.bodyPositions[2].y -= moveY;
        }
        _Owner.currentInclineAngle = Mathf.SmoothDamp(_Owner.currentInclineAngle, _Owner.targetInclineAngle, ref _Owner.inclineAngleVelocity, 0.15f);

        // Yaw grows by ratio × 90 on top of the drift angle, so at accTime 1 the car has turned 45
        // degrees. The lean adds 0.3 of the drift, as in the base class's non-spin case.
        var rot = Quaternion.AngleAxis(_runner.currentDriftAngle + ratio * 90, Vector3.up) * Quaternion.AngleAxis(_Owner.currentInclineAngle + 0.3f * _runner.currentDriftAngle, Vector3.forward);

        _Owner.headAngle = _runner.currentDriftAngle;

        // accTime grows only on frames that reach this point, so frames spent waiting on the enemy
        // do not use up the two seconds.
        TraceTracker(rigidbody, ref _Owner.isFirstMove, rot, Vector3.zero, dt);
        accTime += dt;
    }
}
