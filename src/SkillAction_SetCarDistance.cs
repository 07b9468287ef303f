/*
 * Moves the owner's car by movePositionFromEnemy zones along the track zone enum over toTime. If a
 * success state follows, the state then ends at once, while the move itself runs on the car's
 * tracker.
 */
using UnityEngine;

/// <summary>
/// 차량과의 거리 조정.
/// </summary>
public class SkillAction_SetCarDistance : SkillStateBase
{
    #region Unity Editor Data

    /// <summary>
    /// 플레이어와의 거리 몇칸을 가져갈것인가.
    /// </summary>
    public int movePositionFromEnemy;

    /// <summary>
    /// 이동할때 걸리는 시간.
    /// </summary>
    public float toTime = 1f;

    #endregion

    #region Member Function

    /// <summary>
    /// 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();       

        _SetCarDistance();
        

        if (nextState_success != null)
        {
            EndState();
        }
    }

    /// <summary>
    /// 차량 거리 변경함수.
    /// </summary>
    protected void _SetCarDistance()
    {
        Unit attackerUnit = OwnerBehaviour.OwnerUnit;
        if (attackerUnit == null)
            return;

        var targetCar = attackerUnit.player.GetCar();
        if (targetCar == null)
            return;

        MAFIA.TRACK_POSITION_ZONE now = targetCar.tracker.runner.trackPosZone.nowZone;
        MAFIA.TRACK_POSITION_ZONE move = MAFIA.TRACK_POSITION_ZONE.CENTER;

        // Zones above CENTER move further up and all others move down, by enum value. For example,
        // a zone two above CENTER with movePositionFromEnemy 1 becomes three above CENTER. A
        // negative count moves toward CENTER instead.
        if (now > MAFIA.TRACK_POSITION_ZONE.CENTER)
        {
            move = now + movePositionFromEnemy;
        }
        else
        {
            move = now - movePositionFromEnemy;
        }

        targetCar.tracker.runner.MoveToTrackPosition(move, toTime);
    }

    #endregion
}
