/*
 * Turns background music on or off on entry and then fires finished. When on, it unmutes and picks
 * the track by priority: the set zone, then the current battle map's BGM, then the scene manager's
 * current zone.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("튜토리얼 BGM을 실행하여 줍니다.")]

    public class PlayTutorialBGM : FsmStateAction
    {
        [RequiredField]public FsmBool tryPlay;
        public FsmEvent	finished;

		public GAME_ZONE_TYPE zone;
        public override void OnEnter()
        {
            // Without a bound tryPlay it returns early and finished is not sent.
            if (null == tryPlay)
                return;
            if (tryPlay.Value)
            {
                Singleton<SoundManager>.Instance.BGM.Unmute();
				// GAME_ZONE_TYPE.None means no zone was chosen, so the map or scene zone decides.
				if(zone != GAME_ZONE_TYPE.None)
				{
					Singleton<SoundManager>.Instance.BGM.PlayBGM(zone);
				}
				else if(Singleton<GameManager>.Instance.battleSceneManagerHolder != null
					&& Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null
					&& Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo != null)
				{
					Singleton<SoundManager>.Instance.BGM.PlayMapBGM(Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.mapInfo.BGM_TBGM_Name);
				}
				else
					Singleton<SoundManager>.Instance.BGM.PlayBGM(Singleton<mfSceneManager>.Instance.NowZone);
            }
            else
            {
                Singleton<SoundManager>.Instance.BGM.Mute();
            }

            if(null != finished)
            {
                Fsm.Event(finished);
            }
        }
    }
}
