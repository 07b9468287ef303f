using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 노티스 보드에서 튜토리얼 체크, 강제 튜토리얼 체크, 로비 진입
public class NoticeBoardSceneController : MonoBehaviour
{
    private void Start()
    {
        // Runs as a coroutine because each tutorial step waits on server syncs.
        StartCoroutine(ForcedTutorialSync());
    }

    /// <summary>
    /// 튜토리얼 관련 종합
    /// </summary>
    /// <returns></returns>
    IEnumerator ForcedTutorialSync()
    {
        MafiaAnswer.Log("Login Flow", "NoticeBoard Start");
        MafiaDebug.Debug.Log("[Platform]", " NoticeBoardSceneController");

        // 튜토리얼 매니져 초기화
        yield return StartCoroutine(TutorialManager.Instance.SyncProgress());
        // Notifications stay stopped from here so they do not cover the tutorial or notice board.
        NotificationManager.Instance.SetNotificationStop(true);

        if (!TutorialManager.Instance.TutorialActive)
        {
            // 튜토리얼 Active 이슈 발생 시 강제 클리어, 서버 동기화(어차피 튜토리얼이 필요없어서 이런상태일테니 그냥 클리어시킴)
            yield return StartCoroutine(TutorialManager.Instance.ForcedComplete());
            // 명령을 보내서 어떻게 반영되었는지 또 다시 동기화.
            yield return StartCoroutine(TutorialManager.Instance.SyncProgress());
        }
        else if (TutorialManager.Instance.ForcedTutorialFlowSkip != TutorialID.INVALID)
        {
            // 강제 튜토리얼 바로 스킵시켜줌
            yield return StartCoroutine(TutorialManager.Instance.TutorialFlowSkip());
            // 명령을 보내서 어떻게 반영되었는지 또 다시 동기화.
            yield return StartCoroutine(TutorialManager.Instance.SyncProgress());
        }

        // Checks again after the syncs above, so a forced clear or skip can turn this branch off.
        if (TutorialManager.Instance.CheckAvailableForced())
        {
            MafiaDebug.Debug.Log("[Platform]", " NoticeBoardSceneController _ExistForcedTutorial");

            MasterData.WASObject_Story playInfo = null;
            // The 1 selects which story's latest play info is read; playInfo must not come back
            // null or the next line throws.
            ScenarioManager.Instance.GetRecentlyPlayInfo(out playInfo, 1); // 가장 최근에 진행한 스토리 정보

            // Spots before 4 replay story 1 before armory, spot 4 replays it after armory; later
            // spots go to the lobby.
            if (playInfo.story_spot < 4)
            {
                ScenarioManager.Instance.PlayStory(1);
            }
            else if (TutorialManager.Instance.GetState(TutorialID.ARMORY) != TutorialState.CLEAR)
            {
                TutorialManager.Instance.Show(TutorialID.ARMORY);
            }
            else if(playInfo.story_spot == 4)
            {
                // 강제 튜토리얼 첫판 스토리는 대사가 들어가 있습니다
                ScenarioManager.Instance.PlayStory(1);
            }
            else
            {
                // Subscribes before loading so the handler is set when the main title ends; each
                // pass adds one more handler.
                RadioStation.OnMainTitleEnd += mfSceneManager.Instance.ShowNoticeBoard;
                // 메인 타이틀 끝나면 아지트 로딩 시작.
                // 빽채기 아이템 구매 후나 기타 등등으로 마지막 강제 튜토리얼 완료창을 못본 경우
                // 여기에 들어올 수 있으니 주의
                CEO.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
            }
        }
        else
        {
            MafiaDebug.Debug.Log("[Platform]", " NoticeBoardSceneController ShowNoticeBoard");
            RadioStation.OnMainTitleEnd += mfSceneManager.Instance.ShowNoticeBoard;

            // 메인 타이틀 끝나면 아지트 로딩 시작.
            CEO.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
        }

        MafiaAnswer.Log("Login Flow", "NoticeBoard End");
    }
}
