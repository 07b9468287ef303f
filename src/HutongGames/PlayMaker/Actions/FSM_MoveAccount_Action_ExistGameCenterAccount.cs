/*
 * Shows an OK popup with the localized message that a Game Center account already exists, and
 * finishes the action when OK is pressed. No close callback is passed here, so _OnClickedOK is the
 * only path to Finish in this class.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_ExistGameCenterAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            _InitData();
        }

        private void _InitData()
        {
            Debug.Log("[Platform]", " FSM_MoveAccount_Action_ExistGameCenterAccount!");

            string str = Localization.Get("Popup_Info_Already_Exist_GameCenter_Acctout");

            PopupManager.Open<InfoPopup>(new InfoPopupData(
                DefsEnum.InfoPopupType.OK,
                str, _OnClickedOK, null), null, null);
        }

        private void _OnClickedOK()
        {
            Finish();
        }
    }
}
