/*
 * Server info step: sets the title state to CheckMasterData, waits a frame, then sends a
 * server-info request. The state does not finish from the request itself. It finishes when the
 * master data manager raises its load-end callback. A network error instead shows a popup whose OK
 * restarts the game.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_LoadWASData : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaAnswer.Log("Login Flow", "GetWASSerVerInfo");
            MafiaDebug.Debug.Log("[Platform]", " serverDataValidated Start");
            StartCoroutine(LoadLocalData());
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", " serverDataValidated end");
        }

        IEnumerator LoadLocalData()
        {
            CEO.Instance.mainTitleState = MailTiltleState.CheckMasterData;
            yield return null;

            UpdateServerData();
        }

        void UpdateServerData()
        {
            // The handler is attached before Send so that a load-end raised by this request cannot
            // be missed. Because it uses +=, each entry into this state adds one more handler.
            MasterObject.MasterDataManager.Instance.CallBackLoadMasterDataEnd += delegate ()
            {
                Finish();
            };

            WAS_GET_SERVER_INFO request = new WAS_GET_SERVER_INFO();
            request.resNetErrorFn = delegate (WASPacketBase _packet)
            {
                PopupManager.InfoOK("Info_Msg_CannotGetServerInfo", CEO.Instance.RestartGame);
            };

            request.Send();
        }
    }
}
