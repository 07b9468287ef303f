/*
 * Records the move-target platform as interlocked by appending its type to LocalUserData's
 * interlockPlatform array, raises POPUP_UPDATE through PlatformController's event handler and
 * deactivates the move-account FSM. For a Google or Game Center target it also saves auto-login
 * with that platform as last logged in, logs out and restarts the game.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_ContinueGame : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            _InitData();
        }

        private void _InitData()
        {
            Debug.Log("[Platform]", " Action_ContinueGame!");

            int interLockPlatformLentgh = 0;
            // A null array and an empty array both give length 0, so the new array then has a
            // single slot.
            if(Singleton.Singleton<LocalUserData>.Instance.interlockPlatform == null || Singleton.Singleton<LocalUserData>.Instance.interlockPlatform.Length <= 0) {
                interLockPlatformLentgh = 0;
            } else {
                interLockPlatformLentgh = Singleton.Singleton<LocalUserData>.Instance.interlockPlatform.Length;
            }

            WAS_PLATFORM_TYPE targetPlatformType = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform.PlatformType;
            // The new array has one extra slot. With [A, B] stored, it has length 3: A and B are
            // copied to indexes 0 and 1, and the target goes to index 2. There is no check for an
            // existing entry, so a type already present is added again.
            WAS_PLATFORM_TYPE[] tempInterLockPlatform = new WAS_PLATFORM_TYPE[interLockPlatformLentgh + 1];
            for(int i=0; i<interLockPlatformLentgh; i++) {
                tempInterLockPlatform[i] = Singleton.Singleton<LocalUserData>.Instance.interlockPlatform[i];
            }

            tempInterLockPlatform[interLockPlatformLentgh] = targetPlatformType;

            Singleton.Singleton<LocalUserData>.Instance.interlockPlatform = tempInterLockPlatform;
            Singleton.Singleton<PlatformController>.Instance.eventCallbackHandler.CallEvent(
                PlatformController.PLATFORM_CONTROLLER_EVENT.POPUP_UPDATE, null);

            Singleton.Singleton<PlatformController>.Instance.EndMoveAccount();

            // Other target types, such as Facebook, keep the session running without a restart.
            if (targetPlatformType == WAS_PLATFORM_TYPE.PLATFORM_GOOGLE
                || targetPlatformType == WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER) {
                MafiaPlayerPrefs.SetBool("autoLogin", true);
                MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)targetPlatformType);

                Singleton.Singleton<PlatformManager>.Instance.LogoutPlatform();

                Singleton.Singleton<CEO>.Instance.RestartGame();
            }


        }
    }
}
