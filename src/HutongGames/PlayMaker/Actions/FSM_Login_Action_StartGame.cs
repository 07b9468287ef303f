/*
 * Final login step. It saves the logged-in platform type and turns auto login on. It then switches
 * the title to loading and starts the post-login work: notice board, family server info,
 * app-status and platform-controller login completion, purchasing, the logged-in log entry and
 * ads. It never calls Finish.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_StartGame : FsmStateAction
    {
        public FsmGameObject loginPlatform;

        public override void OnEnter()
        {
            MafiaAnswer.Log("Login Flow", "Login Scene Enter");
            _StartGame();
        }

        public override void OnExit()
        {
            MafiaAnswer.Log("Login Flow", "Login Scene End");
        }

        void _StartGame()
        {
            // The shared variable must hold a GameObject with a BasePlatform component; otherwise
            // this line throws before any later step runs.
            MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)loginPlatform.Value.GetComponent<BasePlatform>().PlatformType);
            MafiaPlayerPrefs.SetBool("autoLogin", true);
            CEO.Instance.mainTitleState = MailTiltleState.Loading;
            CEO.Instance.ShowLoadingIndicator();
            CEO.Instance.LoadNoticeBoard(GAME_ZONE_TYPE.NoticeBoard);
            CEO.Instance.GetFamilyServerInfo();
            AppStatusChecker.Instance.ComepleteLogin();

            PlatformController.Instance.EndLogin();

            StoreManager.Instance.InitializePurchasing();
            MafiaAnswer.LogLogined();

            ADManager.Instance.InitADManager();
        }
    }
}
