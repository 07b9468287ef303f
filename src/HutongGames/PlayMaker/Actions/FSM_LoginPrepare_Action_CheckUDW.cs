/*
 * UDW check step: on entry it logs the step, sets the title state to CheckUDW and starts a
 * coroutine that runs the request manager's UDW check.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_CheckUDW : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaAnswer.Log("Login Flow", "CheckUDW");
            MafiaDebug.Debug.Log("[Platform]", " Check UDW Start");
            CEO.Instance.mainTitleState = MailTiltleState.CheckUDW;
            StartCoroutine(_CheckUDW());
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", " Check UDW end");
        }

        IEnumerator _CheckUDW()
        {
            // Finish is handed over as a callback, so the state completes only when the request
            // manager invokes it; this coroutine never calls Finish itself.
            yield return StartCoroutine(PelvedexRequestManager.Instance.StartCheckUDWCoroutine(Finish));
        }
    }
}
