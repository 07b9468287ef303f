/*
 * On entering the state, logs out of the current platform through PlatformManager, saves
 * auto-login and the move-target platform's type as the last logged-in platform, then opens an OK
 * popup. Pressing OK or closing the popup both reach Finish, so the FSM moves on only after the
 * user dismisses the popup.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_ConfirmLoadAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " ConfirmLoadAccount Start!");
            _PlatformLogout();
            _UpdateLocalData();
            _ShowPopup();
        }
        private void _ShowPopup()
        {
            string str = Localization.Get("Popup_Info_Interlock_Complete_Acctout");

            PopupManager.Open<InfoPopup>(new InfoPopupData(
                DefsEnum.InfoPopupType.OK,
                str, _OK, null), null, _Close);
        }
        private void _PlatformLogout()
        {
            Singleton.Singleton<PlatformManager>.Instance.LogoutPlatform();
        }

        private void _UpdateLocalData()
        {
            MafiaPlayerPrefs.SetBool("autoLogin", true);
            BasePlatform curPlaform = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform;

            // The platform enum is stored as its int value under lastLoggedinPlatform.
            MafiaPlayerPrefs.SetInt("lastLoggedinPlatform", (int)curPlaform.PlatformType);
        }

        private void _Close(PopupBase popup)
        {
            // The close callback takes a PopupBase, so it wraps _OK to give closing the same
            // outcome as pressing OK.
            _OK();
        }

        private void _OK()
        {
            Finish();
        }
    }
}
