/*
 * Switches to the family battle zone with the assigned camera and raises quality to level 1 on
 * start, then drops back to level 0 when destroyed; two context-menu commands set either level by
 * hand.
 */
using UnityEngine;

/// <summary>
/// 패밀리 배틀 맵(패밀리배틀 대전+패밀리 트리) 씬의 값 초기화
/// </summary>
public class FamilyBattleMapSceneController : MonoBehaviour {
    public Camera   familyBattleMapCamera;

    private void Start()
    {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.FamilyBattle, null, familyBattleMapCamera);
        QualitySettings.SetQualityLevel(1);
	}

    void OnDestroy()
    {
        QualitySettings.SetQualityLevel(0);
    }

    [ContextMenu("Quality 0")]
    void TempSetQuality0()
    {
        QualitySettings.SetQualityLevel(0);
    }

    [ContextMenu("Quality 1")]
    void TempSetQuality1()
    {
        QualitySettings.SetQualityLevel(1);
    }
}
