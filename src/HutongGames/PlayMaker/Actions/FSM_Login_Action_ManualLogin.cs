/*
 * Opens the manual-login popup and wires its callbacks once the popup has been created. On success
 * it stores the GameObject of the platform the user picked in the shared FSM variable, then
 * finishes. On failure it sends FAIL.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_ManualLogin : FsmStateAction
    {
        public FsmGameObject loingPlatform;
        ManualLoginPopup _popup;

        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "ManualLogin entered!");
            _Login();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "ManualLogin exited!");
        }

        void _Login()
        {
            PopupManager.Open<ManualLoginPopup>(null, _CreatePopup);
        }

        void _CreatePopup(PopupBase popup)
        {
            // The cast uses as, so the callbacks assume the popup really is a ManualLoginPopup.
            // The popup is kept so the success handler can read its selected platform later.
            _popup = popup as ManualLoginPopup;
            _popup.successLoginCallback = _OnSuccessLogin;
            _popup.failedLoginCallback = (_OnFailedLogin);
        }

        void _OnSuccessLogin()
        {
            loingPlatform.Value = _popup.selectedPlatform.gameObject;

            Finish();
        }

        void _OnFailedLogin()
        {
            Fsm.Event("FAIL");
        }

    }
}
