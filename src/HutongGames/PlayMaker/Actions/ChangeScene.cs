/*
 * Sends the game to the lobby zone, through the agit-scene loader when an in-game UI exists and
 * through the scene manager's zone change otherwise, then fires Finished if it is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("로비화면으로 강제 이동시켜줍니다.")]
    public class ChangeScene : FsmStateAction
    {
        public FsmEvent Finished;

        public override void OnEnter()
        {
            if (GameManager.Instance.inGameUI != null)
            {
                CEO.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
            }
            else
            {
                mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby, null, null);
            }
            
            if (Finished != null)
            {
                Fsm.Event(Finished);
            }
        }
    }
}
