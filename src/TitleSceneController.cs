/*
 * Updates the game settings on start, then switches the game zone to the title zone.
 */
using UnityEngine;
using Debug = MafiaDebug.Debug;

/// <summary>
/// 타이틀 씬(TitleScene) 초기화
/// </summary>
public class TitleSceneController : MonoBehaviour
{
    private MAFIA.CIPopupData CIData = null; // CI 팝업 데이터

    void Start()
    {
        Debug.Log("[Platform]", " BootstrapSceneController start");

        CEO.Instance.UpdateSetting();
        _EndBootstrap();
    }

    void _EndBootstrap()
    {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Title);
    }
}
