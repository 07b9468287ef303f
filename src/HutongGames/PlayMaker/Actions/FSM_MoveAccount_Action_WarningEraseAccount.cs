/*
 * Warns before mapping onto an iOS guest account. The localized warning text is filled with the
 * target platform and a "Lv : ...  ID : ..." string built from the FSM variables set by the
 * platform check. The first popup callback finishes the action and the second sends FAIL; no close
 * callback is passed.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_WarningEraseAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " WarningEraseAccount Start!");
            _ShowPopup();
        }

        private void _ShowPopup()
        {
            FsmString targetPlatform = Fsm.Variables.GetFsmString("TargetPlatform");
            FsmString targetLv = Fsm.Variables.GetFsmString("TargetAccountLv");
            FsmString targetNickName = Fsm.Variables.GetFsmString("TargetAccountNickName");
            // Example: level "12" and nickname "abc" give "Lv : 12  ID : abc".
            string targetUserInfo = string.Format("Lv : {0}  ID : {1}", targetLv, targetNickName);
            string tempStr = Localization.Get("Popup_warning_Mapping_To_IOSGuestAccount");
            string str = string.Format(tempStr, targetPlatform, targetUserInfo);
            PopupManager.Open<InfoPopup>(new InfoPopupData(
                DefsEnum.InfoPopupType.YES_NO,
                str, _YES, _NO));
        }

        private void _YES()
        {
            Finish();
        }

        private void _NO()
        {
            Fsm.Event("FAIL");
        }
    }
}
