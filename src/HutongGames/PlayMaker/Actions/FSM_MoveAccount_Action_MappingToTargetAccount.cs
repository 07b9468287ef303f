/*
 * Maps the current account onto the move-target platform by sending a WAS_MIGRATION_PLATFORM
 * request. The request carries both platforms' types and ids, plus credentials that depend on the
 * target type. A Google target first requests an auth code asynchronously, Game Center and
 * Facebook copy stored credentials, and other types send only the ids. A successful response opens
 * a completion popup whose OK or close finishes the action. A server error, a network error or a
 * failed Google auth-code request sends FAIL.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MappingToTargetAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            //auth_code, 타겟 플렛폼 타입, 타겟 플렛폼 Index
            Debug.Log("[Platform]", " MappingToTargetAccount Start!");

            _MappingToAccount();
        }

        private void _MappingToAccount()
        {
            // The request is built here and captured by the Google callbacks, so fields set now
            // are still present when the auth code is added later.
            WAS_MIGRATION_PLATFORM was_MIGRATION_PLATFORM = new WAS_MIGRATION_PLATFORM();

            BasePlatform curPlaform = Singleton.Singleton<PlatformManager>.Instance.GetNowPlatform;
            BasePlatform targetPlaform = Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform;

            was_MIGRATION_PLATFORM.reqData.platform_type = (uint)curPlaform.PlatformType;
            was_MIGRATION_PLATFORM.reqData.platform_id = curPlaform.platform_id;
            was_MIGRATION_PLATFORM.reqData.new_platform_type = (uint)targetPlaform.PlatformType;
            was_MIGRATION_PLATFORM.reqData.new_platform_id = targetPlaform.platform_id;

            switch(targetPlaform.PlatformType) {
            case WAS_PLATFORM_TYPE.PLATFORM_GOOGLE:
                GooglePlayPlatform googlePlatform = targetPlaform as GooglePlayPlatform;
                // If the cast gives null, neither _SendPacket nor _MappingFailed runs and no event
                // is raised.
                if(googlePlatform != null) {
                    googlePlatform.RequestAuthCode(() => {
                        was_MIGRATION_PLATFORM.reqData.auth_code = googlePlatform.GetAuthCode;
                        _SendPacket(was_MIGRATION_PLATFORM);
                    }, () => {
                        _MappingFailed();
                    });
                }
                break;
            case WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER:
                GameCenterPlatform gameCenterPlatform = targetPlaform as GameCenterPlatform;
                // These five values come from the target GameCenterPlatform's data; the
                // MoveGameCenter state runs GameCenterUserVerify on that platform before the
                // account check.
                was_MIGRATION_PLATFORM.reqData.ios_auth1 = gameCenterPlatform.getPlatformData.PublicKeyUrl;
                was_MIGRATION_PLATFORM.reqData.ios_auth2 = gameCenterPlatform.getPlatformData.Signature;
                was_MIGRATION_PLATFORM.reqData.ios_auth3 = gameCenterPlatform.getPlatformData.Salt;
                was_MIGRATION_PLATFORM.reqData.ios_auth4 = gameCenterPlatform.getPlatformData.Timestamp;
                was_MIGRATION_PLATFORM.reqData.ios_auth5 = gameCenterPlatform.getPlatformData.BundleID;
                _SendPacket(was_MIGRATION_PLATFORM);
                break;
            case WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK:
                FacebookPlatform facebookPlatform = targetPlaform as FacebookPlatform;
                was_MIGRATION_PLATFORM.reqData.auth_code = facebookPlatform.AuthCode;
                _SendPacket(was_MIGRATION_PLATFORM);
                break;

            // Any other type, such as a guest platform, is sent with only the two types and ids.
            default:
                _SendPacket(was_MIGRATION_PLATFORM);
                break;
            }
        }

        private void _SendPacket(WAS_MIGRATION_PLATFORM packet)
        {
            packet.Send();
            // The success and data-error handlers are added with +=, while the network-error
            // handler is assigned with =, which replaces any handler already set.
            packet.resWasDataSuccessFn += (WASPacketBase _packet) => {
                _ShowPopup();
            };

            packet.resWasDataErrorFn += (WASObject_Error _packet) => {
                _MappingFailed();
            };

            packet.resNetErrorFn = (WASPacketBase _packet) => {
                // FAIL is sent right after the unstable-server popup opens, without waiting for it
                // to be dismissed.
                PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), null);
                _MappingFailed();
            };
        }

        private void _ShowPopup()
        {
            // TargetPlatform holds the localized label set by the MoveFaceBook, MoveGoogle or
            // MoveGameCenter state.
            FsmString targetPlatform = Fsm.GetFsmString("TargetPlatform");
            string str = Localization.Get("Popup_info_Complete_InterLock");
            str = string.Format(str, targetPlatform.Value);
            PopupManager.Open<InfoPopup>(new InfoPopupData(
                DefsEnum.InfoPopupType.OK,
                str, _OK, null), null, _Close);
        }

        private void _Close(PopupBase popup)
        {
            _OK();
        }

        private void _OK()
        {
            Finish();
        }

        private void _MappingFailed()
        {
            Fsm.Event("FAIL");
        }
    }
}
