using UnityEngine;
using MAFIA;

/// <summary>
/// 화면 이펙트 출력.
/// </summary>
public class SkillAction_ScreenEffect : SkillActionBase
{
    #region Unity Editor Data

    /// <summary>
    /// 이펙트 프리팹.
    /// </summary>
    public BaseScreenEffect effectPrefab;

    /// <summary>
    /// 선택된 타겟만 노출.
    /// </summary>
    public bool selectedTarget = true;

    #endregion

    #region Member Function

    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        //화면 이펙트를 플레이시킨다.
        _ShowScreenEffect();

        //그리고 종료.
        EndState();
    }


    /// <summary>
    /// 화면 이펙트 플레이.
    /// </summary>
    private void _ShowScreenEffect()
    {
        bool istarget = false;

        // With selectedTarget set, the effect is shown only if the locally controlled player is
        // one of the packet targets.
        if (selectedTarget)
        {
            for (int i = 0; i < packetData.targets.Count; i++)
            {
                Unit unit = packetData.targets[i].battleObject as Unit;

                //유저 체크.
                if (unit != null && unit.player.playerInfo.playerData.controlledTarget)
                {
                    istarget = true;
                    break;
                }
            }
        }
        else
        {
            // Without filtering, every client shows the effect.
            istarget = true;
        }

        // effectPrefab must be assigned; the call reads its gameObject without a null check.
        if(istarget)
            Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show(effectPrefab.gameObject);
    }

    #endregion
}
