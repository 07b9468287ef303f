/*
 * Runs the permission step of login preparation. On entry it sets the title state to
 * CheckPermission and waits for the native manager's permission coroutine to complete. Only then
 * does it call Finish, so the state machine cannot move on while permissions are still pending.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_CheckPermission : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", " Check Permission Start");
            StartCoroutine(_CheckPermission());
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", " Check Permission End");
        }

        IEnumerator _CheckPermission()
        {
            CEO.Instance.mainTitleState = MailTiltleState.CheckPermission;
            yield return StartCoroutine(NativeManager.Instance.StartPermission());

            Finish();
        }
    }
}
