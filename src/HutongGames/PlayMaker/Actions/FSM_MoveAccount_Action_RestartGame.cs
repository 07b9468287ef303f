/*
 * Ends a move by switching to the target platform. It saves auto-login with the target platform's
 * type as the last logged-in platform and logs out of the current platform. It also logs out of
 * the target platform if one is present, then deactivates the move-account FSM and restarts the
 * game.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_RestartGame : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            _InitData();
        }

        private void _InitData()
        {
            Debug.Log("[Platform]", " MoveAccount Start!");

            MafiaPlayerPrefs.SetBool("autoLogin", true);
            MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform.PlatformType);

            Singleton.Singleton<PlatformManager>.Instance.LogoutPlatform();
            BasePlatform curPlaform = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform;
            if (curPlaform != null) {
                curPlaform.LogoutPlatform();
            }
                
            Singleton.Singleton<PlatformController>.Instance.EndMoveAccount();
            Singleton.Singleton<CEO>.Instance.RestartGame();
        }
    }
}
