/*
 * Asks the user whether to cancel the account's sleep state. Choosing cancel sends CANCLE.
 * Confirming sends a restart-account request: on success an OK popup appears and its button sends
 * CANCLE_SLEEP. A data error or network error shows a wait-for-server popup whose button sends
 * CANCLE. The action never calls Finish and leaves the state only through these events.
 */
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_CancleSleep : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_CancleSleep Entered!");
            _OpenPopup();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_CancleSleep Exit!");
        }

        void _OpenPopup()
        {
            InfoPopup_YesNo_Data data = new InfoPopup_YesNo_Data()
            {
                labelTitle = Localization.Get("Label_Info"),
                infoTextLabel = Localization.Get("Info_Desc_Q_Cancle_Sleep"),
                noBtnText = Localization.Get("LABEL_CANCEL"),
                yesBtnText = Localization.Get("LABEL_CANCELSLEEP"),
                noCallBack = _OnCancle,
                yesCallBack = _OnCancleSleep
            };

            PopupManager.Open<InfoPopup_YesNo>(data);
        }

        void _OnCancleSleep()
        {
            WAS_RESTART_ACCOUNT request = new WAS_RESTART_ACCOUNT();
            // Success is added with +=, while both error handlers are assigned with =, which
            // replaces any handler set earlier on this request.
            request.resWasDataSuccessFn += _OpenPopupConform;
            request.resWasDataErrorFn = _OnErr;
            request.resNetErrorFn = _OnErr;

            request.Send();
        }

        void _OpenPopupConform(WASPacketBase value)
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData()
            {
                popupType = DefsEnum.InfoPopupType.OK,
                infoText = Localization.Get("Info_Desc_Cancle_Sleep"),
                btn1CallBack = _SendEvent_CancleSleep
            });
        }

        /// <summary>
        /// Two overloads let one method group bind to both the network-error and the data-error
        /// delegates, which pass different argument types. Both ignore the argument and show the
        /// same popup.
        /// </summary>
        void _OnErr(WASPacketBase packet)
        {
            _ServetErr();
        }

        void _OnErr(MasterData.WASObject_Error err)
        {
            _ServetErr();
        }

        void _ServetErr()
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData()
            {
                popupType = DefsEnum.InfoPopupType.OK,
                infoText = Localization.Get("Info_Msg_WaitForServer"),
                btn1CallBack = _OnCancle
            });
        }

        void _OnCancle()
        {
            Fsm.Event("CANCLE");
        }

        void _SendEvent_CancleSleep()
        {
            Fsm.Event("CANCLE_SLEEP");
        }
    }
}
