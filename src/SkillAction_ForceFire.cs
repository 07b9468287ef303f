using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 스킬 특화 행동 : 강제 발사
/// </summary>
public class SkillAction_ForceFire : SkillStateBase
{
    #region Unity Editor Data

    /// <summary>
    /// 강제 발사 시간.
    /// </summary>
    public float fireTime;

    /// <summary>
    /// 강제 발사 체크 텀,미세조정용.
    /// </summary>
    public float fireCheckTerm = 0.5f;

    #endregion

    #region Member Variable

    /// <summary>
    /// 강제 발사 끝 체크.
    /// </summary>
    private bool _endFire;

    /// <summary>
    /// 강제 발사 타겟.
    /// </summary>
    private ShooterBase _target;

    #endregion


    #region Member Function

    #region initialize

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        _InitTarget();

        //강제 발사로 진입.
        _ForceFireStart();
    }

    /// <summary>
    /// 강제 발사 타겟 구하기.
    /// </summary>
    private void _InitTarget()
    {
        _target = BattleObject.GetShooterBase(OwnerBehaviour.OwnerObj);
    }

    #endregion


    #region ForceFire

    /// <summary>
    /// 강제 발사 시작.
    /// </summary>
    private void _ForceFireStart()
    {
        //무조건 일어나고 시작.
        if (_target == null)
        {
            // Without a shooter there is nothing to fire, so the state tries to end at once.
            _End();
            return;
        }

        _ForceStand();
    }

    /// <summary>
    /// 강제 기립.
    /// </summary>
    private void _ForceStand()
    {
        //강제 자세 잡게 하기.
        ShooterCommandEx.cmd_Shooter_Stand(_target);

        //자세가 없는 타입이면 바로 발사모드.
        StartCoroutine(_CheckStand());
    }

    /// <summary>
    /// 자세 변경 체크.
    /// </summary>
    /// <returns></returns>
    private IEnumerator _CheckStand()
    {
        // Waits every frame until the shooter is standing and its selected gun is idle, so the
        // trigger is never pulled mid-posture change or mid-shot.
        while (_target.commander.stateData.state != SHOOTER_STATE.STAND ||
               (_target.gunManager.selectedGun.commander.stateData.state != GUN_STATE_NEW.IDLE &&
                _target.gunManager.selectedGun.commander.stateData.state != GUN_STATE_NEW.IDLE_SKILL))
        {
            yield return null;
        }

        // Firing starts in a separate coroutine only after the stand check passes, so fireTime
        // counts from the moment the shooter is ready, not from state start.
        StartCoroutine(_ForceFire());
    }

    /// <summary>
    /// 강제 발사 코루틴.
    /// </summary>
    /// <returns></returns>
    private IEnumerator _ForceFire()
    {
        float time = 0f;
        float fireTermTimeNow = 0f;

        // Runs for fireTime seconds of frame time; with fireTime 0 the loop is skipped and the gun
        // is only detriggered.
        while (time < fireTime)
        {
            time += Time.deltaTime;
            fireTermTimeNow += Time.deltaTime;

            //텀이 도달하지 않았으면.
            if (fireCheckTerm > fireTermTimeNow)
            {
                yield return null;
                continue;
            }

            // The term timer restarts at zero rather than subtracting, so leftover time past the
            // term is dropped.
            fireTermTimeNow = 0f;

            //발사가 진행중이 아니라면.
            if (_target.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE ||
                _target.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE_SKILL)
            {
                //방아쇠를 당긴다.
                GunCommandEx.cmd_Gun_Trigger(_target.gunManager.selectedGun);
            }
            else if (_target.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.FIRE ||
                     _target.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.CHARGING_START)
            {
                //불발일 경우 방아쇠에서 손을 뗀다.
                GunCommandEx.cmd_Gun_Detrigger(_target.gunManager.selectedGun);
            }

            yield return null;
        }

        //마지막 발사가 끝났다면 방아쇠를 놓는다.
        GunCommandEx.cmd_Gun_Detrigger(_target.gunManager.selectedGun);

        // Reached only after the loop, so the state ends fireTime after the shooter stood, not
        // after OnStartState.
        _End();
    }
    #endregion

    /// <summary>
    /// 강제종료 체크.
    /// </summary>
    private void _End()
    {
        //종료 시점에 바로 다음 스킬로 넘어감.
        if (nextState_success != null)
        {
            // The state ends only when a next state is set; otherwise it stays active after
            // firing.
            EndState();
        }
    }
    #endregion
}
