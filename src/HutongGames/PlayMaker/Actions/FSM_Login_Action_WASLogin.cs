/*
 * Logs into WAS with the platform held in the shared FSM variable. On success it tells
 * RadioStation that user data has loaded, marks user data as received and finishes. On failure it
 * dispatches on the error number. Ban and sleep errors show an OK popup before sending their
 * event, and the grace-period error sends its event at once. A missing account leads to account
 * creation or to a Facebook popup. Any other error is handled by the error's type field.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using MasterData;
using Singleton;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_WASLogin : FsmStateAction
    {
        public FsmGameObject loingPlatform;
        BasePlatform _platform;

        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "WASLogin Entered!");
            // GetComponent gives null when the GameObject has no BasePlatform, and _Login checks
            // for that. A null Value throws here instead.
            _platform = loingPlatform.Value.GetComponent<BasePlatform>();
            _Login();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "WASLogin Exit!");
        }

        void _Login()
        {
            // The title state changes before the null check, so it is set even when no login is
            // attempted.
            CEO.Instance.mainTitleState = MailTiltleState.WasLogin;

            // With no platform this method only logs and returns. No event or Finish follows, so
            // the FSM stays in this state.
            if (_platform == null)
            {
                MafiaDebug.Debug.Log("[Platform]", "WASLogin _platform is null!!");
                return;
            }

            _platform.Login4WAS(_OnSuccessLogin, _OnFailedLogin);
        }

        void _OnSuccessLogin()
        {
            MafiaDebug.Debug.Log("[Platform]", "WASLogin userDataReceived!!");
            RadioStation.UserDataLoaded();
            CEO.Instance.userDataReceived = true;

            MafiaDebug.Debug.Log("[Platform]", "WASLogin userDataReceived end!!");
            Finish();
        }

        void _OnFailedLogin(WASObject_Error wasError)
        {
            switch (wasError.errno)
            {
                // Unlike the ban cases below, this case sends its event without waiting for a
                // popup.
                case (uint)WAS_Result.WR_Ban_Get_Outcount2:   //지정 유예기간의 상태
                    Fsm.Event("ACCOUNT_WITHDRAWAL_PERIOD");
                    break;

                case (uint)WAS_Result.WR_Ban_Unlimited:       //접속불가(무제한)
                    PopupManager.InfoOK("Popup_Info_Account_Unlimit_Restrict", delegate ()
                    {
                        Fsm.Event("ACCOUNT_RESTRICTION_UNLIMIT");
                    });
                    break;

                case (uint)WAS_Result.WR_Ban_Period_Semipermanent:    //접속불가(기간+무니한)
                    PopupManager.InfoOK("Popup_Info_Account_Period_Restrict", delegate ()
                    {
                        Fsm.Event("ACCOUNT_RESTRICTION_PERIOD");
                    });
                    break;

                case (uint)WAS_Result.WR_Ban_Sleep:           //계정 레진 상태
                    PopupManager.InfoOK("Popup_Info_Account_Sleep_Restrict", delegate ()
                    {
                        Fsm.Event("ACCOUNT_RESTRICTON_SLEEP");
                    });
                    break;

                // When the account is not found, Facebook shows a popup that leads to
                // CANNOT_CREATE_FB_ACCOUNT. Every other platform sends NEED_ACCOUNT.
                case (uint)WAS_Result.WR_Account_NF:
                    if (_platform.PlatformType == WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK)
                    {
                        _CannotCreateFBAccount();
                    }
                    else
                        Fsm.Event("NEED_ACCOUNT");
                    break;

                // Only Facebook reacts here, with a popup leading to NEED_GAMECENTER_ACCOUNT. For
                // other platforms this case sends no event.
                case (uint)WAS_Result.WR_Platform_Need_2nd_Account:
                    if (_platform.PlatformType == WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK)
                    {
                        _NeedGameCenterAccount();
                    }
                    break;
                default:

                    // Unlisted error numbers fall back to the error type. Only_Popup shows the
                    // server message and sends FAIL on OK, and Only_Notification shows a warning
                    // and sends FAIL at once. Popup_Restart restarts on OK, Popup_Quit quits on
                    // OK, and any other type sends FAIL.
                    switch ((WASClient.ErrorType)wasError.type)
                    {
                        case WASClient.ErrorType.Only_Popup:
                            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, wasError.errmessage, _Failed, null));
                            break;
                        case WASClient.ErrorType.Only_Notification:
                            SimpleInfoPopup.ShowSimpleInfo(wasError.errmessage, SimpleInfoPopupData.SimpleInfoType.Warning);
                            _Failed();
                            break;
                        case WASClient.ErrorType.Popup_Restart:
                            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, wasError.errmessage, CEO.Instance.RestartGame, null));
                            break;
                        case WASClient.ErrorType.Popup_Quit:
                            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, wasError.errmessage, CEO.Instance.QuitGame, null));
                            break;
                        default:
                            _Failed();
                            break;
                    }
                    break;
            }
        }

        void _Failed()
        {
            Fsm.Event("FAIL");
        }

        void _CannotCreateFBAccount()
        {
            PopupManager.InfoOK_Text(Localization.Get("Label_Account_Login_CantCreateFBAccount_Android"), _OnClickCannotCreateFBAccount);
        }

        void _OnClickCannotCreateFBAccount()
        {
            Fsm.Event("CANNOT_CREATE_FB_ACCOUNT");
        }

        void _NeedGameCenterAccount()
        {
            PopupManager.InfoOK_Text(Localization.Get("Label_Account_Login_NeedGameCenterAccount"), _OnClickNeedGameCenterAccount);
        }

        void _OnClickNeedGameCenterAccount()
        {
            Fsm.Event("NEED_GAMECENTER_ACCOUNT");
        }

        /// <summary>
        /// Sends a forced login for the given account index. The success and failure callbacks are
        /// optional and are invoked only when they are not null.
        /// </summary>
        void _ForceLogin4WAS(ulong forceAccount, Action success, Action<WASObject_Error> failed)
        {
            WAS_FORCE_LOGIN request = new WAS_FORCE_LOGIN();
            request.reqData.account_idx = forceAccount;
            request.resWasDataSuccessFn += (packet) =>
            {
                if (success != null)
                    success();
            };

            request.resWasDataErrorFn += (_error) =>
            {
                if (failed != null)
                    failed(_error);
            };
            request.Send();
        }
    }
}
