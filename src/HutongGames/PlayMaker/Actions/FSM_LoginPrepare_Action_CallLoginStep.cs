/*
 * On entering the state, tells the platform controller to start login and then to end login
 * preparation, in that order; it never calls Finish.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_CallLoginStep : FsmStateAction
    {
        public override void OnEnter()
        {
            PlatformController.Instance.StartLogin();
            PlatformController.Instance.EndLoginPrepare();
        }
    }
}
