using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using MAFIA;

/// <summary>
/// 화면 연출.
/// 이펙트 동작을 하거나.
/// 화면있는 플레이어에게 연출.
/// </summary>
public class SkillAction_TargetCameraAnimation : SkillActionBase
{
    #region Unity Editor

    /// <summary>
    /// 카메라 애니메이션 클립.
    /// </summary>
    public CameraAnimation camaraAnimation;

    /// <summary>
    /// 타겟 검증 타입.
    /// (나 자신 = 1, 나 외의 적 전부 = 2, 나 외의 같은편 전부 = 3, 나 외의 모든 대상= 4 )
    /// </summary>
    public SKILL_TARGET_TYPE targetType = SKILL_TARGET_TYPE.SELECTED_TARGET;
    #endregion

    #region MemberVariable

    // 내 슈터.
    private ShooterBase myShooter;


    #endregion

    #region Member Function

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        _RunCameraEffect();

        //끌나는 시점에서는 바로 다음 상태로 넘어감.
        _OnEndState();
    }

    /// <summary>
    /// 카메라 이펙트 동작.
    /// </summary>
    protected void _RunCameraEffect()
    {
        //패킷에 설정되어있는 모든 타겟들을 반복한다.
        List<Unit>  targets = new List<Unit>();
        for (int i = 0; i < packetData.targets.Count; i++)
        {
            Unit target = Singleton<BattlePlayerManager>.Instance.GetUnit(packetData.targets[i].unitId);
            // Each packet target is expanded by targetType, so one unit can appear more than once.
            Unit[] tempUnits = _GetTarget(target, targetType);
            for (int j = 0; j < tempUnits.Length; j++)
            {
                targets.Add(tempUnits[j]);
            }
        }
        
        for (int i = 0; i < targets.Count; i++)
        {
            Player player = targets[i].OwnerPlayer;

            if (player != null)
            {
                //플레이어인 경우 카메라 효과 동작.
                if (player.playerInfo.playerData.controlledTarget)
                {
                    Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(camaraAnimation);
                }
            }
        }
    }
    
    /// <summary>
    /// 완료시 자동 종료.
    /// </summary>
    private void _OnEndState()
    {
        // The state always ends right after starting, since the camera animation runs by itself.
        EndState();
    }

    #endregion
}
