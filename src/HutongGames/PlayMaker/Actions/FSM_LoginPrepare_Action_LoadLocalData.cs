/*
 * Local data step: sets the title state to LoadLocalData and, one frame later, checks whether the
 * native controller has reported a locale. When there is no locale it shows a popup whose OK
 * restarts the game, and the state is never finished. Otherwise it finishes normally.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_LoadLocalData : FsmStateAction
    {
        /// <summary>
        /// Holds Time.time from the latest OnEnter; Reset sets it back to 0.
        /// </summary>
        float timeNetworkNotReachable = 0;

        public override void Reset()
        {
            timeNetworkNotReachable = 0;
        }

        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "Start load local data");
            CEO.Instance.mainTitleState = MailTiltleState.LoadLocalData;
            StartCoroutine(LoadLocalData());
            timeNetworkNotReachable = Time.time;
        }

        IEnumerator LoadLocalData()
        {
            yield return null;

            if (NativeManager.Instance.nativeController.NativeLocale == null)
            {
                PopupManager.InfoOK("Info_Msg_Fail_locale", delegate ()
                {
                    CEO.Instance.RestartGame();
                });
                yield break;
            }

            LoadLocalDataEnd();
            yield break;
        }

        void LoadLocalDataEnd()
        {
            Finish();
        }
    }
}
