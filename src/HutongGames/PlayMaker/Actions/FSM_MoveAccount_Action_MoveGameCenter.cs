/*
 * Game Center variant of the move-platform step: sets TargetPlatform to the localized Game Center
 * label, creates a temporary Game Center platform and logs into it. The login callback starts a
 * coroutine. After a successful login, that coroutine waits for GameCenterUserVerify on the
 * move-target platform, then passes the result to the shared _OnSuccessLogin check.
 */
using MafiaDebug;
using UnityEngine;
using System.Collections;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MoveGameCenter : FSM_MoveAccount_Action_MovePlatform
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " MoveGameCenter Start!");

            _LoginPlatform();
        }

        // Code that runs when exiting the state.
        public override void OnExit()
        {
            Debug.Log("[Platform]", " MoveGameCenter End!");
        }

        protected override void _LoginPlatform()
        {
            FsmString targetPlatform = Fsm.Variables.GetFsmString("TargetPlatform");
            targetPlatform.Value = Localization.Get("Label_Platform_Gamecenter");
            BasePlatform tempPlatform = Singleton.Singleton<PlatformManager>.Instance.CreateTempPlatform(WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER);
            tempPlatform.Login4Platform(this._OnMoveGameCenterSuccess);
        }

        /// <summary>
        /// The action's StartCoroutine is used so that verification can be awaited before the check
        /// request is sent.
        /// </summary>
        private void _OnMoveGameCenterSuccess(bool result)
        {
            // ios에서만 사용
            StartCoroutine(_GetGameCenterUserVerify(result));
        }

        private IEnumerator _GetGameCenterUserVerify(bool result)
        {
            // On a failed login, verification is skipped and _OnSuccessLogin(false) leads to FAIL.
            if(result){
                // get target platform
                GameCenterPlatform gameCenterPlatform = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform as GameCenterPlatform;
                // getuserverify
                yield return StartCoroutine(gameCenterPlatform.GameCenterUserVerify());
            }

            _OnSuccessLogin(result);
        }

        protected override void _ExistAccountData()
        {
            // Both branches send EXIST_TARGET_ACCOUNT, so the current platform's type does not
            // change the outcome.
            if(Singleton.Singleton<PlatformManager>.Instance.GetNowPlatform.PlatformType == WAS_PLATFORM_TYPE.PLATFORM_GUEST) {
                Fsm.Event("EXIST_TARGET_ACCOUNT");
            } else {
                Fsm.Event("EXIST_TARGET_ACCOUNT");
            }
        }
    }
}
