/*
 * Defines the client-side chat message models and the requester that turns server family-chat
 * records into them. MessageData holds the fields that every kind shares, and each subclass
 * reports its kind through ChatType, which ChatManager switches on. MessageRequester sends
 * single-message and history-page requests. UpdateMessages maps each record to a subclass, decides
 * whether it is visible and hands it to ChatManager: history pages are prepended, while single and
 * live records are appended. RequestDonation also works out whether the local player may donate to
 * a request.
 */
using System;
using LitJson;
using Singleton;
using MasterData;
using MafiaDebug;

namespace MAFIA.Chat
{
    public abstract class MessageData
    {
        public ulong        chatIndex;      // 채팅 인덱스
        public ulong        userIndex;      // 유저 인덱스
        public string       userName;       // 유저 이름
        public ulong        familyIndex;    // 길드 인덱스
        public DateTime     sentTime;       // 전송된 시간
        /// <summary>
        /// ChatManager keeps hidden messages in its list and skips them when counting or when
        /// picking the last visible one.
        /// </summary>
        public bool         visible = true;    // 메시지가 보이는지

        /// <summary>
        /// Each subclass overrides this; ChatManager's merge treats CChatType.Message as meaning
        /// CommonChat.
        /// </summary>
        public virtual CChatType ChatType { get { return CChatType.None; } }
        /// <summary>
        /// Compared with the account logged in at call time, not with the one logged in when the
        /// message arrived.
        /// </summary>
        public virtual bool IsMyMessage { get { return userIndex == LocalUserData.Instance.account_idx; } }
    }

    public class CommonChat : MessageData
    {
        public string chatMessage;      // 채팅 메세지

        public override CChatType ChatType { get { return CChatType.Message; } }
    }

    public class RequestDonation : MessageData
    {
        public uint gunMasterIndex;             // 총 인덱스
        public uint totalDonationCount;         // 총 요청 개수
        public uint recvDonationCount;          // 받은 개수
        
        /// <summary>
        /// Set from the server's sent count for this request and compared with the per-grade limit
        /// in IsDonationable.
        /// </summary>
        public uint donatedCountFromMe;

        public override CChatType ChatType { get { return CChatType.Request_Donation; } }

        /// <summary>
        /// Checks in this order: own request, gun held, master data found, daily grade limit, last
        /// copy, copies left, per-request limit. Grades other than Common and Rare skip the switch
        /// and keep Donationable.
        /// </summary>
        public Family.DonationAvailableType IsDonationable()
        {
            Family.DonationAvailableType result = Family.DonationAvailableType.Donationable;

            WAS_GunInfo gunData = LocalUserData.Instance.GetGunInfo(gunMasterIndex);
            // Own requests come back as MyRequest even when the gun is not held, since this check
            // runs before the gunData check.
            if (LocalUserData.Instance.account_idx == userIndex)
            {
                result = Family.DonationAvailableType.MyRequest;
            }
            else if (gunData != null)
            {
                var rarityMasterData = MasterTable.Instance.GetMasterGunRarity(gunData.MasterGun.Rarity_TGunRarity_ID);
                var leagueMasterData = MasterTable.Instance.GetMasterLeagueInfo(LocalUserData.Instance.league.league_master_id);

                // A missing master row gives None and logs an error instead of throwing.
                if (rarityMasterData == null)
                {
                    Debug.LogError(string.Format("Can't find rairty : {0}", gunData.MasterGun.Rarity_TGunRarity_ID));
                    result = Family.DonationAvailableType.None;
                }
                else if (leagueMasterData == null)
                {
                    Debug.LogError(string.Format("Can't find leagueInfo : {0}", LocalUserData.Instance.league.league_master_id));
                    result = Family.DonationAvailableType.None;
                }
                else
                {
                    uint limitCount = 0;
                    switch (rarityMasterData.Grade)
                    {
                        case GunGrade.Common:
                            // The daily limit is checked first. Example: 3 common donations today
                            // with CommonPerDayLimit 5 passes; at 5 the result is
                            // DailyDonationLimit whatever guns are held.
                            if (LocalUserData.Instance.GetDonationCount(GunGrade.Common) < leagueMasterData.CommonPerDayLimit)
                            {
                                limitCount = GlobalValue.Instance.family_gun_donation_common_limit;
                                // A single level-1 copy is reported as LeastOwned instead of being
                                // offered.
                                if (gunData.gun_level == 1 && gunData.gun_count == 1)
                                {
                                    result = Family.DonationAvailableType.LeastOwned;
                                }
                                else if (gunData.gun_count > 0)
                                {
                                    // Example: with a per-request limit of 2, donatedCountFromMe 2
                                    // gives AlreadyFullDonated and 1 gives Donationable.
                                    if (donatedCountFromMe < limitCount)
                                    {
                                        result = Family.DonationAvailableType.Donationable;
                                    }
                                    else
                                    {
                                        result = Family.DonationAvailableType.AlreadyFullDonated;
                                    }
                                }
                                else
                                {
                                    result = Family.DonationAvailableType.LackOfGunCount;
                                }
                            }
                            else
                            {
                                result = Family.DonationAvailableType.DailyDonationLimit;
                            }
                            break;

                        // Same rules as Common, using the rare daily and per-request limits.
                        case GunGrade.Rare:
                            if (LocalUserData.Instance.GetDonationCount(GunGrade.Rare) < leagueMasterData.RarePerDayLimit)
                            {
                                limitCount = GlobalValue.Instance.family_gun_donation_rare_limit;
                                if (gunData.gun_level == 1 && gunData.gun_count == 1)
                                {
                                    result = Family.DonationAvailableType.LeastOwned;
                                }
                                else if (gunData.gun_count > 0) 
                                {
                                    if (donatedCountFromMe < limitCount)
                                    {
                                        result = Family.DonationAvailableType.Donationable;
                                    }
                                    else
                                    {
                                        result = Family.DonationAvailableType.AlreadyFullDonated;
                                    }
                                }
                                else
                                {
                                    result = Family.DonationAvailableType.LackOfGunCount;
                                }
                            }
                            else
                            {
                                result = Family.DonationAvailableType.DailyDonationLimit;
                            }
                            break;
                    }
                }
            }
            else
            {
                // Having no entry for the gun is treated the same as having none to give.
                result = Family.DonationAvailableType.LackOfGunCount;
            }

            return result;
        }

    }

    public class RequestFriendlyBattle : MessageData
    {
        public uint fame;       // 신청자의 명성
        public string message;  // 신청자의 전달 메세지
        public override CChatType ChatType { get { return CChatType.Request_FriendlyBattle; } }
    }

    public class OpenedFriendlyBattle : MessageData
    {
        public string oppenentName;     // 상대 유저 명
        public ulong oppenent;          // 상대 유저 인덱스
        public override CChatType ChatType { get { return CChatType.Opened_FriendlyBattle; } }
    }

    /// <summary>
    /// Inherits the opponent fields, so a type test for OpenedFriendlyBattle also matches results,
    /// although ChatType differs.
    /// </summary>
    public class ResultFriendlyBattle : OpenedFriendlyBattle
    {
        public bool isOwnerWin = true;

        public override CChatType ChatType { get { return CChatType.Result_FriendlyBattle; } }
    }

    public class RequestJoinGuild : MessageData
    {
        public uint fame;           // 신청자의 명성
        public string joinMessage;  // 가입 메세지

        public override CChatType ChatType { get { return CChatType.Request_Join_Guild; } }
    }

    public class SystemMessage : MessageData
    {
        /// <summary>
        /// Keeps the server type so one class can carry join, refuse, kick, leave and grade-change
        /// notices.
        /// </summary>
        public WASChatType WASChatType;
        public uint toGrade;
        public string fromUserNickName;
        public override CChatType ChatType { get { return CChatType.System; } }
    }

    public class MessageRequester
    {
        /// <summary>
        /// Gate for paging. It is cleared when a list request goes out and set again only after a
        /// non-empty page is applied, so an empty page or a failed request blocks further paging
        /// until an index-0 load.
        /// </summary>
        private bool            _availableReqPrevMessage = true;
        private ulong           _myUserID;
        /// <summary>
        /// True until the first history list succeeds; during that window the player's own visible
        /// battle requests are cancelled.
        /// </summary>
        private bool            _isFirstTime = true;

        public void Init()
        {
            _myUserID = LocalUserData.Instance.account_idx;
        }

        public void RequestPrevChatMessages(ulong chatIndex = 0)
        {
            // Index 0 is a full reload: it always sends and reopens the gate straight away, so it
            // is never blocked, and a page request can go out before the reload is answered.
            if (chatIndex == 0)
            {
                _SendRequestMessageList(chatIndex);
                _availableReqPrevMessage = true;
                return;
            }

            // 이제 가용할 수 없다.
            // 리스트 요청에 성공해도 바로 가용하지 않고 메세지 갱신 후에 가용하도록 한다.
            if (_availableReqPrevMessage == false)
                return;

            _SendRequestMessageList(chatIndex);
        }

        public void ReqestChatMessage(ulong chatIndex)
        {
            _SendRequestMessage(chatIndex);
        }

        // 단일 채팅 요청.
        private void _SendRequestMessage(ulong chatIndex)
        {
            // A one-element array lets the reader lambda store the parsed record and lets the
            // success handler pass it straight to UpdateMessages.
            WASObject_FamilyChat[] recvMessages = new WASObject_FamilyChat[1];

            WAS_RECV_FAMILY_CHAT _request = new WAS_RECV_FAMILY_CHAT();
            _request.reqData.family_chat_idx = chatIndex;
            _request.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "family_chat":
                        recvMessages[0] = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                        break;
                }

                return WasDataResult.Success;
            };
            _request.resWasDataSuccessFn += (_packet) =>
            {
                // If the reply had no family_chat key, nothing is added.
                if (recvMessages[0] != null)
                {
                    UpdateMessages(recvMessages, false);
                }
            };
            _request.Send(false);
        }

        // 메세지 리스트 요청.
        private void _SendRequestMessageList(ulong chatIndex)
        {
            // 요청 후 가용 가능해지도록 한다.
            _availableReqPrevMessage = false;

            WASObject_FamilyChat[] recvMessages = null;

            WAS_RECV_FAMILY_CHAT_LIST _request = new WAS_RECV_FAMILY_CHAT_LIST();
            _request.reqData.family_chat_idx = chatIndex;
            _request.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "family_chat_list":
                        recvMessages = JsonMapper.ToObject<WASObject_FamilyChat[]>(_reader);
                        break;
                }

                return WasDataResult.Success;
            };
            _request.resWasDataSuccessFn += (_packet) =>
            {
                // Cleared on any successful reply, even an empty or missing list.
                ChatManager.Instance.isUpdatingMessage = false;
                if (recvMessages != null)
                {
                    if (0 < recvMessages.Length)
                    {
						UpdateMessages(recvMessages, true);
                        _availableReqPrevMessage = true;
                    }
                }
                _isFirstTime = false;
            };
            _request.Send(false);
        }

        /// <summary>
        /// Turns each record into a MessageData subclass, sets its visibility and passes it to
        /// ChatManager. With prevAll true, each record goes before the current head, so the array
        /// [a, b, c] ends up as c, b, a ahead of the existing messages.
        /// </summary>
        public void UpdateMessages(WASObject_FamilyChat[] recvMessages, bool prevAll)
        {
            // 서버 응답 중에 길드에서 나갈 수 있다.
            if (LocalUserData.Instance.family == null)
            {
                return;
            }

            bool isProcessedMessage = false;

            MessageData messageData = null;

            for (int i = 0, cnt = recvMessages.Length; i < cnt; i++)
            {
                if (prevAll)
                {
                    // History pages drop records whose visible value is 2. Single and live updates
                    // still process them, and they come out hidden because only 1 counts as
                    // visible.
                    if (recvMessages[i].family_chat_visible == 2)
                    {
                        continue;
                    }
                }

                isProcessedMessage = false;
                messageData = null;

                switch ((WASChatType)recvMessages[i].family_chat_type)
                {
                    case WASChatType.Message:
                        {
                            CommonChat cc = new CommonChat();
                            cc.chatMessage = recvMessages[i].family_chat_msg;
                            messageData = cc;
                        }
                        break;
                    case WASChatType.Request_Join:
                        {
                            RequestJoinGuild rjg = new RequestJoinGuild();
                            rjg.joinMessage = recvMessages[i].family_chat_msg;
                            messageData = rjg;
                        }
                        break;
                    case WASChatType.Request_Donation:
                        {
                            RequestDonation rd = new RequestDonation();
                            rd.gunMasterIndex = recvMessages[i].family_chat_gun_master_id;
                            rd.totalDonationCount = recvMessages[i].family_chat_gun_request_cnt;
                            rd.recvDonationCount = recvMessages[i].family_chat_gun_recv_cnt;
                            rd.donatedCountFromMe = recvMessages[i].family_chat_gun_send_cnt;
                            // Example: 5 requested and 5 received hides the request locally.
                            if (rd.totalDonationCount <= rd.recvDonationCount)
                            {
                                // 총이 다 도네이션 돼서 사라져야 된다.
                                isProcessedMessage = true;
                            }
                            
                            messageData = rd;
                        }
                        break;
                    case WASChatType.Request_Battle:
                        { 
                            RequestFriendlyBattle rfb = new RequestFriendlyBattle();
                            rfb.message = recvMessages[i].family_chat_msg;
                            rfb.fame = recvMessages[i].user_fame;
                            // Only requests the server still marks visible are checked; each case
                            // below hides the request locally.
                            if (recvMessages[i].family_chat_visible == 1)
                            {
                                // On the first load, the player's own leftover request is
                                // cancelled on the server and hidden here.
                                if (_isFirstTime && recvMessages[i].account_idx == LocalUserData.Instance.account_idx)
                                {
                                    ChatManager.Instance.CancelFriendlyBattle(recvMessages[i].family_chat_idx);
                                    isProcessedMessage = true;
                                }
                                else if (ChatServerClient.Instance.IsOnlineUser(recvMessages[i].account_idx) == false)
                                {
                                    isProcessedMessage = true;
                                }
                                else
                                {
                                    // Requests older than 150 seconds by server time are hidden.
                                    // Example: sent 12:00:00 with the server at 12:02:40 gives a
                                    // 160-second gap.
                                    var timeGab = Util.GetServerTime() - DateTime.Parse(recvMessages[i].family_chat_datetime);
                                    if (timeGab.TotalSeconds > 150)
                                    {
                                        // 타임오버시 날리기
                                        isProcessedMessage = true;
                                    }
                                }
                            }
                            messageData = rfb;
                        }
                        break;

                    case WASChatType.Open_Battle:
                        {
                            OpenedFriendlyBattle ofb = new OpenedFriendlyBattle();
                            ofb.oppenent = recvMessages[i].family_chat_battle_account_idx;
                            ofb.oppenentName = recvMessages[i].family_chat_battle_user_nickname;
                            messageData = ofb;
                        }
                        break;

                    case WASChatType.Result_Battle:
                        {
                            ResultFriendlyBattle rfb = new ResultFriendlyBattle();
                            rfb.oppenent = recvMessages[i].family_chat_battle_account_idx;
                            rfb.oppenentName = recvMessages[i].family_chat_battle_user_nickname;
                            // True only when the result field equals 2.
                            rfb.isOwnerWin = recvMessages[i].family_chat_battle_result == 2;
                            messageData = rfb;
                        }
                        break;

                    case WASChatType.Joined_Family:
                    case WASChatType.Refuse_Join:
                    case WASChatType.Kick:
                    case WASChatType.Left:
                    case WASChatType.Promote:
                    case WASChatType.Demote:
                        {
                            SystemMessage sysMessage = new SystemMessage();
                            sysMessage.WASChatType = (WASChatType)recvMessages[i].family_chat_type;
                            sysMessage.fromUserNickName = recvMessages[i].change_grade_user_nickname;
                            sysMessage.toGrade = recvMessages[i].change_grade;
                            messageData = sysMessage;
                        }
                        break;
                    // Unhandled types leave messageData null, so the record is skipped.
                    default:
                        break;
                }

                if (messageData != null)
                {
                    messageData.chatIndex = recvMessages[i].family_chat_idx;
                    messageData.userIndex = recvMessages[i].account_idx;
                    messageData.familyIndex = recvMessages[i].family_idx;
                    messageData.userName = recvMessages[i].user_nickname;
                    // Feeds the 60-second merge in ChatManager.AddMessage; DateTime.Parse throws
                    // on a string it cannot parse.
                    messageData.sentTime = DateTime.Parse(recvMessages[i].family_chat_datetime);
                    
                    if (isProcessedMessage)
                    {
                        // 처리된 메시지
                        messageData.visible = false;
                    }
                    else
                    {
                        // A record that no check above hid is visible only when the server marks
                        // it 1.
                        messageData.visible = recvMessages[i].family_chat_visible == 1;
                    }
                    // message 수정 끝.

                    if (prevAll)
                    {
                        ChatManager.Instance.AddMessage(messageData, false);
                    }
                    else
                    {
                        ChatManager.Instance.AddLastMessage(messageData);
                    }
                }
            }
        }
    }
}
