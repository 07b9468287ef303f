/*
 * Asks the user whether to cancel the account's pending withdrawal. Choosing cancel sends CANCLE.
 * Confirming sends a cancel-unregister request for the current platform: on success an OK popup
 * appears and its button sends CANCLE_WITHDRAWAL. A data error or network error shows a
 * wait-for-server popup whose button sends CANCLE. The action never calls Finish and leaves the
 * state only through these events.
 */
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_CancleWithdrawal : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_CancleWithdrawal Entered!");
            _OpenPopup();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_CancleWithdrawal Exit!");
        }

        void _OpenPopup()
        {
            InfoPopup_YesNo_Data data = new InfoPopup_YesNo_Data()
            {
                labelTitle = Localization.Get("Label_Info"),
                infoTextLabel = Localization.Get("Info_Desc_Q_Cancle_Withdrawal"),
                noBtnText = Localization.Get("LABEL_CANCEL"),
                yesBtnText = Localization.Get("LABEL_CANCELWITHDRAWAL"),
                noCallBack = _OnCancle,
                yesCallBack = _OnCancleWithdrawal
            };

            PopupManager.Open<InfoPopup_YesNo>(data);
        }

        void _OnCancleWithdrawal()
        {
            // The request identifies the account by the id and type of the platform the platform
            // manager currently holds. The platform type enum is sent as its uint value.
            BasePlatform nowPlatform = PlatformManager.Instance.GetNowPlatform;

            WAS_CANCEL_UNREG_ACCOUNT request = new WAS_CANCEL_UNREG_ACCOUNT();
            request.reqData.platform_id = nowPlatform.platform_id;
            request.reqData.platform_type = (uint)nowPlatform.PlatformType;

            MafiaDebug.Debug.Log("[Platform]",
                string.Format(" UNREG_ACCOUNT data => platform_id : {0} / platform_type : {1}"
                , request.reqData.platform_id
                , request.reqData.platform_type));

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
                infoText = Localization.Get("Info_Desc_Cancle_Withdrawal"),
                btn1CallBack = _SendEvent_CancleWithdrawal
            });
        }

        /// <summary>
        /// Two overloads let one method group bind to both the network-error and the data-error
        /// delegates, which pass different argument types. Both ignore the argument.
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

        void _SendEvent_CancleWithdrawal()
        {
            Fsm.Event("CANCLE_WITHDRAWAL");
        }
    }
}
