/*
 * Base step shared by the Facebook, Google and Game Center move states; each overrides
 * _LoginPlatform to log into the target platform and then calls _OnSuccessLogin. A successful
 * login sends a WAS_CHECK_PLATFORM request for the move-target platform. The response's
 * user_nickname and user_level go into fields and into the FSM strings TargetAccountNickName and
 * TargetAccountLv, which the popup states read later. After a successful response, a level above
 * zero sends EXIST_TARGET_ACCOUNT and any other level sends EMPTY_TARGET_ACCOUNT.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using LitJson;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
    public class FSM_MoveAccount_Action_MovePlatform : FsmStateAction
    {
        /// <summary>
        /// Level of the account already on the target platform; 0 means no account. It is not reset
        /// in OnEnter, so it keeps its last value until a response carries user_level.
        /// </summary>
        uint targetAccountUserLv = 0;
        string targetAccountUserName = "None";

        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " MoveGoogle Start!");
            _LoginPlatform();
        }

        // Code that runs when exiting the state.
        public override void OnExit()
        {
            Debug.Log("[Platform]", " MoveGoogle End!");
        }

        /// <summary>
        /// The subclasses shown override this without calling base, so this body runs only when the
        /// base class is used directly.
        /// </summary>
        protected virtual void _LoginPlatform()
        {
            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        }

        protected void _OnSuccessLogin(bool result)
        {
            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            // isfail is cleared only once the request is sent. Both a failed login and a missing
            // target platform therefore open the login-fail popup, and a failed login also sends
            // FAIL at once.
            bool isfail = true;
            if (result) {
                WAS_CHECK_PLATFORM was_CHECK_PLATFORM = new WAS_CHECK_PLATFORM();
                BasePlatform curPlaform = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform;
                if (curPlaform != null) {
                    was_CHECK_PLATFORM.reqData.platform_type = (uint)curPlaform.PlatformType;
                    was_CHECK_PLATFORM.reqData.platform_id = curPlaform.platform_id;
                    Debug.Log("[Platform]", string.Format("MovePlatform Check_Platform platform_type : {0}, platform_id : {1}", was_CHECK_PLATFORM.reqData.platform_type, was_CHECK_PLATFORM.reqData.platform_id));

                    // Called for each custom key in the response, and returns Success for every
                    // key.
                    was_CHECK_PLATFORM.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {

                        switch(_str) {
                        case "account_idx":
                            break;
                        case "user_nickname":
                            targetAccountUserName = JsonMapper.ToObject<string>(_reader);
                            Debug.Log("[Platform]", string.Format("MovePlatform Check_Platform user name : {0}", targetAccountUserName));
                            FsmString userName = Fsm.Variables.GetFsmString("TargetAccountNickName");
                            userName.Value = targetAccountUserName;
                            break;
                        case "user_level":
                            // Example: a user_level of 12 sets the field to 12 and TargetAccountLv
                            // to "12".
                            targetAccountUserLv = JsonMapper.ToObject<uint>(_reader);
                            Debug.Log("[Platform]", string.Format("MovePlatform Check_Platform user level : {0}", targetAccountUserLv));
                            FsmString userLv = Fsm.Variables.GetFsmString("TargetAccountLv");
                            userLv.Value = targetAccountUserLv.ToString();
                            break;
                        }

                        return WasDataResult.Success;
                    };

                    was_CHECK_PLATFORM.resWasDataSuccessFn += (WASPacketBase _packet) => {
                        Debug.Log("[Platform]", "MovePlatform Check_Platform success");
                        _OnRecvAccountData();
                    };

                    // Assigned with =, so it replaces any earlier network-error handler; FAIL is
                    // sent before the popup opens.
                    was_CHECK_PLATFORM.resNetErrorFn = (WASPacketBase _packet) => {
                        this._OnFailInterlock();
                        PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), null);
                    };

                    was_CHECK_PLATFORM.Send();
                    isfail = false;
                }

            } else {
                Fsm.Event("FAIL");
            }
            if(isfail) {
                string str = Localization.Get("Popup_info_InterLock_Platform_Login_Fail");
                PopupManager.Open<InfoPopup>(new InfoPopupData(
                    DefsEnum.InfoPopupType.OK,
                    str, _OnFailInterlock, null), null, null);
            }
        }

        protected void _OnFailInterlock(PopupBase popup)
        {
            _OnFailInterlock();
        }

        protected void _OnFailInterlock()
        {
            Fsm.Event("FAIL");
        }

        protected void _OnRecvAccountData()
        {
            // Example: a level of 0 gives EMPTY_TARGET_ACCOUNT, while a level of 1 or more gives
            // EXIST_TARGET_ACCOUNT.
            if(targetAccountUserLv > 0) {
                Debug.Log("[Platform]", "MovePlatform ExistAccount");
                _ExistAccountData();
            } else {
                Debug.Log("[Platform]", "MovePlatform EmptyAccount");
                _EmptyAccountData();
            }
        }

        /// <summary>
        /// Virtual so that a platform variant can choose the event; MoveGameCenter overrides it.
        /// </summary>
        protected virtual void _ExistAccountData()
        {            
            Fsm.Event("EXIST_TARGET_ACCOUNT");
        }
        protected virtual  void _EmptyAccountData()
        {
            Fsm.Event("EMPTY_TARGET_ACCOUNT");
        }
    }
}
