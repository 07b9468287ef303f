/*
 * Logs in with a platform type set on the action. It creates that platform through the platform
 * manager and calls its platform login. On success it saves the type as the last logged-in
 * platform, turns auto login on and finishes. On failure it sends FAIL.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_ForceLogin : FsmStateAction
    {
        public WAS_PLATFORM_TYPE loginPlatformType;
        BasePlatform _platform;

        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "ForceLogin entered!");

            // Each entry creates a new platform and replaces any platform kept from an earlier
            // entry.
            _platform = PlatformManager.Instance.CreatePlatform(loginPlatformType);

            _Login();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "ForceLogin exited!");
        }

        void _Login()
        {
            _platform.Login4Platform(_OnLogin);
        }

        private void _OnLogin(bool success)
        {
            if (success)
                _OnSuccessLogin();
            else
                _OnFailedLogin();
        }

        void _OnSuccessLogin()
        {
            MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)_platform.PlatformType);
            // 한번 로그인하면 지금 이후로 오토로그인이 된다.
            MafiaPlayerPrefs.SetBool("autoLogin", true);

            Finish();
        }

        void _OnFailedLogin()
        {
            Fsm.Event("FAIL");
        }
    }
}
