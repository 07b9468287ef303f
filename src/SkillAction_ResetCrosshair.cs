/*
 * Restores the crosshair of the controlled player's selected gun when the state starts, then ends
 * the state at once. With selectedTarget set, the packet targets are scanned for the first Unit
 * owned by the controlled player, and that unit's main shooter's selected gun is stored. The
 * crosshair changes only when a gun is stored.
 */
using UnityEngine;
using MAFIA;

/// <summary>
/// 다시 크로스 헤어를 그림.
/// </summary>
public class SkillAction_ResetCrosshair : SkillActionBase
{
    #region Unity Editor Data

    /// <summary>
    /// 선택된 타겟만 적용.
    /// </summary>
    public bool selectedTarget = true;

    #endregion

    #region Member Variable

    private GunBase _gun;

    #endregion

    #region Member Function

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        //화면 이펙트를 플레이시킨다.
        _PlayEffect();

        //그리고 종료.
        EndState();
    }

    /// <summary>
    /// 시야 초기화 구하기.
    /// </summary>
    private void _PlayEffect()
    {
        bool istarget = false;

        // With selectedTarget off, no gun is looked up here, so _CreateEffect changes the
        // crosshair only if _gun still holds a gun from an earlier start.
        if (selectedTarget)
        {
            for (int i = 0; i < packetData.targets.Count; i++)
            {
                Unit unit = packetData.targets[i].battleObject as Unit;

                //유저 체크.
                if (unit != null && unit.player.playerInfo.playerData.controlledTarget)
                {
                    _gun = unit.player.GetMainShooter().gunManager.selectedGun;
                    istarget = true;
                    break;
                }
            }
        }
        else
        {
            istarget = true;
        }

        if (istarget)
            _CreateEffect();
    }

    private void _CreateEffect()
    {
        if (_gun != null)
        {
            Singleton<GameManager>.Instance.inGameUI.crosshairUI.ChangeCrosshair(_gun.gunInfo.stat.crosshair_AssetBundleName
                , _gun.gunInfo.stat.crosshairPrefab);
        }
    }

    #endregion
}
