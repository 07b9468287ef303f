/*
 * Lets the player challenge someone to a friendly battle, either the whole family through a family
 * chat request or one user found by nickname, on a map picked from the master table and, for user
 * battles, with a balance option. OnOpenEnter attaches chat-server and matching-server handlers
 * and OnCloseEnd detaches them. Send runs one of two request paths, whose success handlers set
 * _waitingForBattle, show the waiting panel with a countdown and pass the request to the chat
 * server. Server responses then either start the battle and close, or cancel. While
 * _waitingForBattle is set, Close and the close button go through CancelFriendlyBattle instead of
 * closing directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using BeaconTool;
using LitJson;
using MafiaPacket;
using MAFIA;
using System.Collections;
using MasterData;
using DefsEnum;
using Singleton;

#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class RequestFriendlyBattlePopup : PopupBase
{
    public CustomUIInput input;

    public GameObject waitingForMember;
    public GameObject readyForBattle;

    public DurationIndicator battleWaitTimer;
    public UIButton sendButton;
    public UILabel sendLabel;
    public UIButton cancelBattleButton;
    public UILabel cancelLabel;
    public UILabel mapName;
    public UITexture mapThumbNail;
    public CustomUIInput inputID;
    public GameObject objectInputID;

    public GameObject objectBattleMessage;
    public UITable tableBattleUI;

    public ObjectSelector balanceSelector;

    public UILabel labelWaitingFor;

    /// <summary>
    /// Family chat index from the family request response; CancelFriendlyBattle sends it back to
    /// withdraw that request.
    /// </summary>
    private ulong _messageIndex;
    /// <summary>
    /// True from a successful request until a match starts or a family cancel succeeds; it decides
    /// whether Close cancels first and whether OnCloseEnd calls CEO.ShutDown.
    /// </summary>
    private bool _waitingForBattle;

    /// <summary>
    /// Position in _pvpMaps, wrapped by the arrow handlers; its map ID goes into the battle info
    /// and the match request.
    /// </summary>
    private int _mapIndex;
    private MasterMapInfo[] _pvpMaps;

    /// <summary>
    /// Chat message parsed from the family request response; _OnOpenFriendlyMatch starts the
    /// waiting display only once this is set, using its timestamp.
    /// </summary>
    private WASObject_FamilyChat _requestMessage;

    private RequestFriendlyBattlePopupData _friendlyBattlePopupData;
    /// <summary>
    /// Account found for the typed nickname; zero is treated as no such user.
    /// </summary>
    private ulong _friendlyBattleAccountID;

    public override void OnOpenEnter(object data, Action callback)
    {
        // Every handler attached here is removed in OnCloseEnd; one left attached would keep
        // calling into a closed popup.
        Singleton<ChatServerClient>.Instance.onSuccessFamilyFriendlyBattleMatch += _OnSuccessFamilyFriendlyMatch;
        Singleton<ChatServerClient>.Instance.onResponseFriendlyBattleMatch += _OnResponse_FriendlyBattle;

        MatchingServerReceiver.RcvMatchRegister += _OnOpenFriendlyMatch;

        // The cast throws if data is another type; null passes here and fails later when _Init
        // reads battleType.
        _friendlyBattlePopupData = (RequestFriendlyBattlePopupData) data;

        _Init();

        base.OnOpenEnter(data, callback);
    }

    public override void OnCloseEnd()
    {
        Singleton<ChatServerClient>.Instance.onSuccessFamilyFriendlyBattleMatch -= _OnSuccessFamilyFriendlyMatch;
        Singleton<ChatServerClient>.Instance.onResponseFriendlyBattleMatch -= _OnResponse_FriendlyBattle;
        MatchingServerReceiver.RcvMatchRegister -= _OnOpenFriendlyMatch;

        // Closing while a request is still pending calls CEO.ShutDown, as the family cancel
        // success path does.
        if(_waitingForBattle)
        {
            Singleton<CEO>.Instance.ShutDown();
        }
    }

    private void _Init()
    {
        // All state and widgets are reset here, so nothing from an earlier open of this instance
        // carries over.
        _friendlyBattleAccountID = 0;

        _messageIndex = 0;
        _waitingForBattle = false;

        _mapIndex = 0;

        sendButton.gameObject.SetActive(true);
        sendButton.isEnabled = true;
        sendLabel.text = Localization.Get("Family_Send");

        cancelBattleButton.gameObject.SetActive(false);
        cancelBattleButton.isEnabled = true;

        waitingForMember.gameObject.SetActive(false);
        readyForBattle.SetActive(true);
        // Scale is restored because _WaitForFriendlyBattle shrinks this panel to zero.
        readyForBattle.transform.localScale = Vector3.one;

        // 데이터 셋팅
        if(_friendlyBattlePopupData.battleType == FRIENDLY_BATTLE_TYPE.FAMILY)
        {
            // Family battles use maps tagged "FamilyFriend" and user battles "Friend"; if none
            // match, _pvpMaps is empty and _ShowMapName leaves the map widgets unchanged.
            _pvpMaps = MasterTable.Instance.master_map.Where(x => x.BattleType == "FamilyFriend").ToArray();
            objectBattleMessage.SetActive(true);

            input.savedAs = string.Empty;
            input.value = string.Empty;
            input.defaultText = Localization.Get("Family_BattleMessage");

            objectInputID.SetActive(false);
            balanceSelector.gameObject.SetActive(false);
        }
        else
        {
            _pvpMaps = MasterTable.Instance.master_map.Where(x => x.BattleType == "Friend").ToArray();
            objectInputID.SetActive(true);

            inputID.savedAs = string.Empty;
            inputID.value = string.Empty;
            inputID.defaultText = Localization.Get("Friendly_Battle_ID");

            objectBattleMessage.SetActive(false);
            balanceSelector.gameObject.SetActive(true);
        }

        // Shows the map at index 0 without the pop animation.
        _ShowMapName(false);

        // The table is laid out again after its children are toggled, so spacing matches the
        // visible rows.
        tableBattleUI.Reposition();
    }

    public void Send()
    {
        // Stays disabled until a response; each failure path turns it back on.
        sendButton.isEnabled = false;

        if(_friendlyBattlePopupData.battleType == FRIENDLY_BATTLE_TYPE.FAMILY)
        {
            sendLabel.text = Localization.Get("Family_Sending");
            _RequestFamilyFriendlyBattle();
        }
        else
        {
            _RequestFriendlyBattle();
        }
    }

    private void _RequestFamilyFriendlyBattle()
    {
        // An empty message falls back to the same localized text used as the input hint.
        string message = (string.IsNullOrEmpty(input.value)) ? Localization.Get("Family_BattleMessage") : input.value;

        WAS_FAMILY_BATTLE_REQUEST was = new WAS_FAMILY_BATTLE_REQUEST();
        was.reqData.request_msg = message;
        // Only the "family_chat" entry is read, into _requestMessage; other keys are skipped but
        // still reported as Success.
        was.resReadWasCustomDataFn += (_reader, _str) =>
        {
            switch (_str)
            {
                case "family_chat":
                    _requestMessage = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                    break;
            }
            return WasDataResult.Success;
        };

        // The waiting display is not started here; _OnOpenFriendlyMatch starts it when the
        // matching server reports registration.
        was.resWasDataSuccessFn += (_packet) =>
        {
            _waitingForBattle = true;

            _messageIndex = _requestMessage.family_chat_idx;

            FamilyFriendlyBattleInfo battleInfo = 
                new FamilyFriendlyBattleInfo(_messageIndex, true, _pvpMaps[_mapIndex].ID);

            // The chat server is told about the match before the family battle scene is opened and
            // a WAS match is requested.
            Singleton<ChatServerClient>.Instance.SendMakeFamilyFriendlyMatch(_messageIndex);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVP_FamilyBattle, battleInfo);
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        };

        was.resWasDataErrorFn += (_error) =>
        {
            sendButton.isEnabled = true;
            sendLabel.text = Localization.Get("Family_Send");
        };

        was.resNetErrorFn += (_packet) =>
        {
            sendButton.isEnabled = true;
            sendLabel.text = Localization.Get("Family_Send");
        };

        was.Send(false);
    }

    private void _RequestFriendlyBattle()
    {
        string userId = inputID.value;
        // Validation runs before any server call: an empty nickname, or the player's own nickname
        // compared case-insensitively (so "Alice" matches "alice"), shows a message and turns Send
        // back on.
        if(string.IsNullOrEmpty(userId))
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_Empty_ID"), (System.Action)null, null));
            sendButton.isEnabled = true;
            return;
        }

        if(userId.Equals(Singleton<LocalUserData>.Instance.user_nickname, StringComparison.OrdinalIgnoreCase))
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_Invalid_ID"), (System.Action)null, null));
            sendButton.isEnabled = true;
            return;
        }

        // ID가지고 계정 검색
        WAS_IS_EXIST_USER was = new WAS_IS_EXIST_USER();
        was.reqData.battle_target_nickname = inputID.value;
        was.resReadWasCustomDataFn += (_reader, _str) =>
        {
            if(_str == "account_id")
            {
                // A response without this key leaves the field unchanged; after _Init it is zero,
                // which the success handler treats as an unknown nickname.
                _friendlyBattleAccountID = JsonMapper.ToObject<ulong>(_reader);
            }

            return WasDataResult.Success;
        };

        was.resWasDataSuccessFn += (_packet) =>
        {
            if(_friendlyBattleAccountID == 0)
            {
                PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_Invalid_ID"), (System.Action)null, null));
                sendButton.isEnabled = true;
                return;
            }

            _waitingForBattle = true;

            string familyName = string.Empty;
            int familyMarkID = 0;
            // With no family, an empty name and mark 0 are sent.
            if(Singleton<LocalUserData>.Instance.family != null)
            {
                familyName = Singleton<LocalUserData>.Instance.family.family_name;
                familyMarkID = (int)Singleton<LocalUserData>.Instance.family.family_mark_master_id;
            }

            // Current server time is used as the send time, so the countdown runs from this
            // moment.
            StartCoroutine(_WaitForFriendlyBattle(Util.GetServerTime().ToString()));
            // The match request carries the player's account, nickname, level and fame, the target
            // account, the chosen map ID, the balance index and the family name and mark.
            Singleton<ChatServerClient>.Instance.SendMakeFriendlyMatch(Singleton<LocalUserData>.Instance.account_idx, 
                                                                       Singleton<LocalUserData>.Instance.user_nickname,
                                                                       (int) Singleton<LocalUserData>.Instance.user_level, 
                                                                       (int) Singleton<LocalUserData>.Instance.league.user_fame, 
                                                                       _friendlyBattleAccountID,
                                                                       (int) _pvpMaps[_mapIndex].ID,
                                                                       balanceSelector.SelectedIndex,
                                                                       familyName,
                                                                       familyMarkID);
        };

        was.resWasDataErrorFn += (_error) =>
        {
            sendButton.isEnabled = true;
        };

        was.resNetErrorFn += (_packet) =>
        {
            sendButton.isEnabled = true;
        };

        was.Send(true);
    }

    private bool _OnOpenFriendlyMatch(UInt64 sReq_Time, int average_time)
    {
        // Only the family path sets _requestMessage, so without it the event does nothing; true is
        // returned either way.
        if(_requestMessage != null)
        {
            StartCoroutine(_WaitForFriendlyBattle(_requestMessage.family_chat_datetime));
        }

        return true;
    }

    /// <summary>
    /// Shrinks the ready panel over 0.3 s, waits that long, swaps Send for Cancel, pops the waiting
    /// panel in over 0.2 s and starts the countdown that calls CancelFriendlyBattle when it runs
    /// out.
    /// </summary>
    private IEnumerator _WaitForFriendlyBattle(string sentTime)
    {
		if(_friendlyBattlePopupData.battleType == FRIENDLY_BATTLE_TYPE.FAMILY)
		{
			labelWaitingFor.text = Localization.Get("Label_friend_battle");
		}
		else
		{
			labelWaitingFor.text = Localization.Format("Friendly_Battle_Waiting", inputID.value);
		}

        Hashtable optional = new Hashtable();
        optional.Add("ease", LeanTweenType.easeInBack);
        optional.Add("useEstimatedTime", true);

        // Running tweens on the panel are cancelled first so the new scale tween does not compete
        // with one still going.
        LeanTween.cancel(readyForBattle);
        LeanTween.scale(readyForBattle, new Vector3(0f, 0f, 1f), 0.3f, optional);

        yield return new WaitForSeconds(0.3f);

        sendButton.gameObject.SetActive(false);

        optional = new Hashtable();
        optional.Add("ease", LeanTweenType.easeOutBack);
        optional.Add("useEstimatedTime", true);

        cancelBattleButton.gameObject.SetActive(true);
        cancelLabel.text = Localization.Get("LABEL_CANCEL");

        waitingForMember.gameObject.SetActive(true);
        waitingForMember.transform.localScale = Vector3.zero;


        LeanTween.cancel(waitingForMember.gameObject);
        LeanTween.scale(waitingForMember.gameObject, Vector3.one, 0.2f, optional);

        // 시작시간 + 2분30초(150)야 타이머 끝나도록.
        var requestTime = Convert.ToDateTime(sentTime);
        // sentTime goes through Convert.ToDateTime, so it must be a date string the current
        // culture can parse.
        battleWaitTimer.SetTime(requestTime.AddSeconds(150));
        battleWaitTimer.StartTime();
        battleWaitTimer.OnTimeEnd = CancelFriendlyBattle;
    }

    public void OnIncreaseMapIndex()
    {
        // Wraps forward: with 3 maps, index 2 becomes 3 and is reset to 0.
        if(++_mapIndex >= _pvpMaps.Length)
        {
            _mapIndex = 0;
        }

        _ShowMapName(true);
    }

    public void OnDecreaseMapIndex()
    {
        // Wraps backward: with 3 maps, index 0 becomes -1 and is set to 2.
        if(--_mapIndex < 0)
        {
            _mapIndex = _pvpMaps.Length -1;
        }

        _ShowMapName(true);
    }

    private void _ShowMapName(bool animation)
    {
        // The bounds check also covers an empty _pvpMaps, where the label and thumbnail keep their
        // content.
        if(0 <= _mapIndex && _mapIndex < _pvpMaps.Length)
        {
            mapName.text = Localization.Get(_pvpMaps[_mapIndex].Name);
            mapThumbNail.mainTexture = _pvpMaps[_mapIndex].GetMapThumbnail();

            if(animation)
            {
                // The name starts at 1.2 scale and settles back to 1 over 0.3 s.
                mapName.transform.localScale = Vector3.one * 1.2f;

                Hashtable optional = new Hashtable();
                optional.Add("ease", LeanTweenType.easeOutBack);
                optional.Add("useEstimatedTime", true);

                LeanTween.cancel(mapName.gameObject);
                LeanTween.scale(mapName.gameObject, Vector3.one, 0.3f, optional);
            }
        }
    }

    /// <summary>
    /// 가족전, 친구대전 공용 적을 찾고있는 도중 취소
    /// </summary>
    public void CancelFriendlyBattle()
    {
        // Family branch: the cancel request carries _messageIndex, the returned chat index is
        // passed to SendWASUpdateDone, and success shuts down via CEO, clears the flag and closes.
        // A network error only closes, leaving _waitingForBattle set for OnCloseEnd.
        if(_friendlyBattlePopupData.battleType == FRIENDLY_BATTLE_TYPE.FAMILY)
        {
            cancelBattleButton.isEnabled = false;
            cancelLabel.text = Localization.Get("LABEL_CANCELING");

            WAS_FAMILY_BATTLE_REQUEST_CANCLE was = new WAS_FAMILY_BATTLE_REQUEST_CANCLE();
            was.reqData.family_chat_idx = _messageIndex;
            was.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch(_str)
                {
                    case "family_chat":
                    {
                        var cancelChatMessage = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
                        Singleton<ChatServerClient>.Instance.SendWASUpdateDone(cancelChatMessage.family_chat_idx);
                        break;
                    }
                }
                return WasDataResult.Success;
            };

            was.resWasDataSuccessFn += (_packet) =>
            {
                Singleton<CEO>.Instance.ShutDown();
                _waitingForBattle = false;
                // base.Close is used so the overridden Close does not route back into this method.
                base.Close();
            };

            was.resNetErrorFn = (_packet) =>
            {
                base.Close();
            };

            was.Send(true);
        }
        else
        {
            // The user branch does not wait for a reply: it closes, then sends the cancel to the
            // chat server with both account IDs and notifies RadioStation.
            base.Close();
            Singleton<ChatServerClient>.Instance.SendCancelFriendlyMatch(Singleton<LocalUserData>.Instance.account_idx, _friendlyBattleAccountID);
            RadioStation.BattleCanceledForFriendly();
        }
    }

    /// <summary>
    /// 닫기버튼은 이렇게 하지말고 각버튼 적절하기 달아주는게 맞긴때문에
    /// Close()랑 CancelFriendlyBattle() 둘 다 체크해주는 버튼을 따로 만들었습니다.
    /// </summary>
    public void OnCloseButton()
    {
        // Same routing as Close, bound to the close button.
        if(_waitingForBattle)
        {
            CancelFriendlyBattle();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// 닫기버튼에 _waitingForBattle체크하는바람에 CancelFriendlyBattle()액션이 다른곳에서 호출할때가 고장나서 override해버림
    /// </summary>
    public override void Close()
    {
        // Any caller closing during a pending request gets a cancel first; the cancel paths call
        // base.Close so this does not loop.
        if(_waitingForBattle)
        {
            CancelFriendlyBattle();
        }
        else
        {
            base.Close();
        }
    }

    #region Server Response

    private void _OnSuccessFamilyFriendlyMatch()
    {
        // Cleared first so OnCloseEnd does not shut down a match that has just succeeded.
        _waitingForBattle = false;

        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.PVPBattleReady, null,
            new ReadyForBattlePopupData(DefsEnum.BATTLE_POPUP_STATE.PVP_FamilyFriendly));
        base.Close();
    }

    private void _OnResponse_FriendlyBattle(int reason, ulong match_idx)
    {
        // The int reason is cast to the enum; a value outside these four cases does nothing and
        // the popup keeps waiting.
        switch((FRIENDLY_BATTLE_CANCEL_REASON) reason)
        {
            case FRIENDLY_BATTLE_CANCEL_REASON.ACCEPT:
            {
                // 게임 실행
                RadioStation.SearchFriendlyBattle();
                // The balance index goes to WasStartFriendlyBattle; its callback opens the friend
                // battle with match_idx, the chosen map and the target account, requests a WAS
                // match and hides the loading indicator.
                BattleSceneManager_PVP_Friend.WasStartFriendlyBattle(balanceSelector.SelectedIndex,
                                                                     () =>
                {
                    FriendlyBattleInfo battleInfo = new FriendlyBattleInfo(match_idx, true, _pvpMaps[_mapIndex].ID, _friendlyBattleAccountID);

                    Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVP_Friendlybattle,
                                                                                        battleInfo);
                    Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();

                    Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);

                    // Cleared before Close so Close takes the base path instead of cancelling the
                    // match just started.
                    _waitingForBattle = false;
                    Close();
                });

                break;
            }

            case FRIENDLY_BATTLE_CANCEL_REASON.OFFLINE:
            {
                // OFFLINE, CANCEL and BUSY differ only in their message: Send is turned back on,
                // the loading indicator hidden, the message shown and the request cancelled.
                sendButton.isEnabled = true;
                Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
                PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_State_OffLine"), (System.Action)null, null));
                CancelFriendlyBattle();
                break;
            }

            case FRIENDLY_BATTLE_CANCEL_REASON.CANCEL:
            {
                sendButton.isEnabled = true;
                Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
                PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_State_Cancel"), (System.Action)null, null));
                CancelFriendlyBattle();
                break;
            }

            case FRIENDLY_BATTLE_CANCEL_REASON.BUSY:
            {
                sendButton.isEnabled = true;
                Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
                PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_State_Busy"), (System.Action)null, null));
                CancelFriendlyBattle();
                break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Balance buttons select options 0 to 3; SelectedIndex is sent with the match request and to
    /// WasStartFriendlyBattle.
    /// </summary>
    public void OnSelectNoBalance()
    {
        balanceSelector.Select(0);
    }

    public void OnSelectBalance1()
    {
        balanceSelector.Select(1);
    }

    public void OnSelectBalance2()
    {
        balanceSelector.Select(2);
    }

    public void OnSelectBalance3()
    {
        balanceSelector.Select(3);
    }
}
