/*
 * Auto-login step: asks the platform manager to log in automatically and branches on the boolean
 * result. On success it stores the current platform's GameObject in the shared FSM variable for
 * later states, then finishes. On failure, a Game Center platform gets an OK popup and its button
 * sends FAIL_GAMECENTER. Any other platform sends FAIL at once.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_AutoLogin : FsmStateAction
    {
        public FsmGameObject loingPlatform;
        BasePlatform _platform;
        /// <summary>
        /// Counts entries into this state and is never reset. The first failure therefore sees 1
        /// and shows the login-failed text; every later failure sees 2 or more and shows the
        /// canceled text.
        /// </summary>
        int _nowCount = 0;

        int _countForGameClose = 3;

        public override void OnEnter()
        {
            _nowCount++;
            MafiaDebug.Debug.Log("[Platform]", "AutoLogin entered!");
            _Login();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "AutoLogin exited!");
        }

        void _Login()
        {
            PlatformManager.Instance.AutoLoginPlatform(_OnResultLogin);
        }

        void _OnResultLogin(bool value)
        {
            if (value)
                _OnSuccessLogin();
            else
                _OnFailedLogin();
        }

        void _OnSuccessLogin()
        {
            _platform = PlatformManager.Instance.GetNowPlatform;
            loingPlatform.Value = _platform.gameObject;

            MafiaDebug.Debug.Log("[Platform]", " FSM_Login_Action_AutoLogin _OnSuccessLogin!");
            Finish();
        }

        void _OnFailedLogin()
        {
            _platform = PlatformManager.Instance.GetNowPlatform;
            MafiaDebug.Debug.Log("[Platform]", " FSM_Login_Action_AutoLogin _OnFailedLogin!");
            if (_platform.PlatformType == WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER)
            {
                if (_nowCount == 1)
                    PopupManager.InfoOK_Text(Localization.Get("Label_Account_Login_Failed_Gamecenter"), _OnFailedGamecenterLogin);
                else
                    PopupManager.InfoOK_Text(Localization.Get("Popup_Info_Guest_GameCenter_Canceled"), _OnFailedGamecenterLogin);
            }
            else
                Fsm.Event("FAIL");
        }

        void _OnFailedGamecenterLogin()
        {
            Fsm.Event("FAIL_GAMECENTER");
        }

    }
}
