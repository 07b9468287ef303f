/*
 * Account creation step: asks the platform manager to create a WAS account automatically. On
 * success it closes the user-name popup and saves the new account index under both UserID and
 * UserAcountID. It then updates selected items, logs the step, marks user data as received and
 * finishes. On failure it sends FAIL.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_CreateAccount : FsmStateAction
    {
        public FsmGameObject loingPlatform;
        BasePlatform _platform;

        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "CreateAccount entered!");
            // An earlier login state must have put a GameObject into the shared variable, or this
            // line throws.
            _platform = loingPlatform.Value.GetComponent<BasePlatform>();
            PlatformManager.Instance.CreateWASAccountAuto(_OnSuccess, _OnFailed);
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "CreateAccount exit!");
        }

        void _OnSuccess()
        {
            PopupManager.Close<UserNameInputPopup>();
            MafiaPlayerPrefs.SetULong("UserID", LocalUserData.Instance.account_idx);
            MafiaPlayerPrefs.SetULong("UserAcountID", LocalUserData.Instance.account_idx);
            LocalUserData.Instance.UpdateSelectedItems();
            MafiaAnswer.Log("Login Flow", "Create Account");
            if (CEO.Instance.IsFirstStart)
                MafiaAnswer.LogFirstStart("Create Account");
            CEO.Instance.userDataReceived = true;

            Finish();
        }

        void _OnFailed()
        {
            Fsm.Event("FAIL");
        }
    }
}
