using UnityEngine;

/// <summary>
/// 스킬 취소 설정.
/// </summary>
public class SkillAction_SetLockCancle : SkillStateBase
{
    #region Unity Editor Data

    /// <summary>
    /// 스킬 취소 lock value.
    /// true 인경우 스킬 취소 불가능.
    /// false인 경우 스킬 취소 가능.
    /// </summary>
    public bool lockCancle = false;

    #endregion

    #region Member Function

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        //스킬 취소락.
        _Lock();

        _End();
    }

    /// <summary>
    /// 스킬 취소 실행.
    /// </summary>
    private void _Lock()
    {
        if (OwnerBehaviour != null)
        {
            // true blocks skill cancelling, false allows it again; nothing happens without an
            // owner.
            if (lockCancle)
            {
                OwnerBehaviour.LockCancle();
            }
            else
            {
                OwnerBehaviour.ReleaseCancle();
            }
        }
    }

    /// <summary>
    /// 강제종료 체크.
    /// </summary>
    private void _End()
    {
        //종료 시점에 바로 다음 스킬로 넘어감.
        if (nextState_success != null)
        {
            // The state ends only when a next state is set; otherwise it stays active after
            // locking.
            EndState();
        }
    }

    #endregion
}
