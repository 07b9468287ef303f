/*
 * Asks the user whether to load the existing target account. The popup shows the target platform
 * label and the level and nickname that the platform-check step stored in FSM variables. The
 * popup's first callback finishes the action; its second callback and closing the popup both send
 * FAIL.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_LoadFromTargetAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " LoadFromTargetAccount Start!");
            _ShowPopup();
        }

        private void _ShowPopup()
        {
            FsmString targetPlatform = Fsm.Variables.GetFsmString("TargetPlatform");
            FsmString targetLv = Fsm.Variables.GetFsmString("TargetAccountLv");
            FsmString targetNickName = Fsm.Variables.GetFsmString("TargetAccountNickName");
            string targetUserInfo = string.Format("Lv : {0}  ID : {1}", targetLv, targetNickName);
            string tempStr = Localization.Get("Popup_Info_Interlock_Already_Exist_Acctout");
            // The localized text takes the platform label as {0} and the "Lv : ...  ID : ..."
            // string as {1}.
            string str = string.Format(tempStr, targetPlatform.Value, targetUserInfo);

            PopupManager.Open<InfoPopup>(new InfoPopupData(
                DefsEnum.InfoPopupType.YES_NO_CANCEL,
                str, _OK, _Cancle), null, _Close);


        }

        private void _Close(PopupBase popup)
        {
            // Closing the popup counts as cancelling.
            _Cancle();
        }

        private void _Cancle()
        {
            Fsm.Event("FAIL");
        }

        private void _OK()
        {
            Finish();
        }
    }
}
