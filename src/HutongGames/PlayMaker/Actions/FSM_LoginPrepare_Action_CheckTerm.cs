/*
 * Terms step of login preparation: it sets the title state to PlatformLogin and logs the
 * login-flow step, then finishes.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_CheckTerm : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", " terms accept wait");
            StartCoroutine(CheckTerm());
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", " terms accept complete");
        }

        //약관.
        IEnumerator CheckTerm()
        {
            CEO.Instance.mainTitleState = MailTiltleState.PlatformLogin;
            MafiaAnswer.Log("Login Flow", "PlatformLogin");

            // Yielding null defers Finish to the next frame, so the action completes after OnEnter
            // has returned rather than inside it.
            yield return null;

            Finish();
        }
    }
}
