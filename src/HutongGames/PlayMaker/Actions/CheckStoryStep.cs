/*
 * Looks up the master spot info for Difficulty, Chapter and Spot and fires LOCK, PLAYING or
 * REWARDED by the episode's status, on entry and, while CheckAlways is true, on every update.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("스토리스텝을 체크합니다.")]
    public class CheckStoryStep : FsmStateAction
    {
        public FsmBool CheckAlways = false;

        public FsmEvent LOCK;
        public FsmEvent PLAYING;
        public FsmEvent REWARDED;

        public FsmInt Difficulty;
        public FsmInt Chapter;
        public FsmInt Spot;

        public override void OnEnter()
        {
            CheckState();
        }

        public override void OnUpdate()
        {
            if (CheckAlways.Value == false)
                return;

            CheckState();
        }

        void CheckState()
        {
            MasterData.MasterStorySpotInfo _data = ScenarioManager.Instance.GetMasterSpotInfo((uint)Difficulty.Value, (uint)Chapter.Value, (uint)Spot.Value);

            // A spot with no master data sends no event, so the state stays where it is.
            if (_data == null)
            {
                return;
            }

            DefsScenario.EpisodeStatus _status = _data.GetStatus();

            switch (_status)
            {
                // Both lock reasons, by episode step and by level, lead to the same LOCK event;
                // statuses not listed here send nothing.
                case DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP:
                case DefsScenario.EpisodeStatus.LOCK_BY_LEVEL:
                    if (LOCK != null)
                        Fsm.Event(LOCK);
                    break;
                case DefsScenario.EpisodeStatus.PLAYING:
                    if (PLAYING != null)
                        Fsm.Event(PLAYING);
                    break;
                case DefsScenario.EpisodeStatus.REWARDED:
                    if (REWARDED != null)
                        Fsm.Event(REWARDED);
                    break;
            }
        }
    }
}
