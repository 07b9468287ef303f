/*
 * Keeps the family chat timeline on the client. MessageRequester feeds messages in through
 * AddMessage or AddLastMessage, which either merge them into a neighbouring bubble or store them
 * in a linked list in display order. Each stored message is indexed by chat index, so later server
 * updates replace its data in place. Side dictionaries share the same MessageContainer objects to
 * track open donation requests and one pending friendly-battle request per user, and the
 * Invisible/Force methods hide those entries and call ForceUpdate on them. It also sends chat,
 * battle-cancel and family-info requests, and clears all chat state when the player leaves the
 * family.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MasterData;
using Singleton;
using MafiaDebug;
using LitJson;

namespace MAFIA.Chat
{
    public class ChatManager : Singleton.Singleton<ChatManager>
    {
        #region Variables
        public Action               updatedMessageCallback;                     // 메세지 갱신
        public Action<WASObject_Family, WASObject_FamilyMember[]> onLeaveFromFamily;  // 내가 길드에 탈퇴했을 때 호출
        [UnityEngine.HideInInspector]
        public bool isUpdatingMessage = false;

        private LinkedList<MessageContainer>                _messages = new LinkedList<MessageContainer>();                 // 전체 메세지
        /// <summary>
        /// Maps chatIndex to its node in _messages so updates find a message without walking the
        /// list; the two must always be changed together.
        /// </summary>
        private Dictionary<ulong, LinkedListNode<MessageContainer>> _messageNodes = new Dictionary<ulong, LinkedListNode<MessageContainer>>();
        
        /// <summary>
        /// Raised by AddLastMessage with the incoming message before it is merged or stored.
        /// </summary>
        public System.Action<MessageData> updateLastMessage;

        /// <summary>
        /// Containers here are the same objects held in _messages, so when their Data is replaced
        /// elsewhere these lookups see the new data.
        /// </summary>
        private Dictionary<ulong, List<MessageContainer>>   _userRequestDonations = new Dictionary<ulong, List<MessageContainer>>();  // 도네이션 요청 유저별
        /// <summary>
        /// Holds at most one request per user; a later visible request from the same user does not
        /// replace the first.
        /// </summary>
        private Dictionary<ulong, MessageContainer>    _userRequestBattle = new Dictionary<ulong, MessageContainer>();         // 친선 경기 요청 유저별
        private Dictionary<ulong, MessageContainer>         _requestDonationList = new Dictionary<ulong, MessageContainer>();       // 도네이션 요청 리스트
        private MessageRequester                            _messageRequester = new MessageRequester();
        #endregion

        #region Accessor
        /// <summary>
        /// These nodes belong to the live list and are detached when ClearAll empties it.
        /// </summary>
        public LinkedListNode<MessageContainer> LastMessage { get { return _messages.Last; } }
        public LinkedListNode<MessageContainer> FirstMessage { get { return _messages.First; } }
        public int MessageCount { get { return _messages.Count; } }
        public Dictionary<ulong, MessageContainer> RequestDonationList { get { return _requestDonationList; } }

        #endregion

        #region Update
        public override void OnDestroy()
        {
            ClearAll();
            base.OnDestroy();
        }

        /// <summary>
        /// Empties the timeline and every index in one step, so no dictionary keeps a container
        /// whose node is gone.
        /// </summary>
        public void ClearAll()
        {
            _messages.Clear();
            _messageNodes.Clear();
            _userRequestDonations.Clear();
            _requestDonationList.Clear();
            _userRequestBattle.Clear();
        }

        public void Init()
        {
            ChatServerClient.Instance.Init();
            ChatServerClient.Instance.Connect();
            
            _messageRequester.Init();
        }

        public void EraseMessageList()
        {
            ClearAll();
        }

        /// <summary>
        /// Drops the local history and reloads from index 0, which the requester always sends;
        /// isUpdatingMessage stays true until that list request succeeds.
        /// </summary>
        public void RefreshMessageList()
        {
            EraseMessageList();
            isUpdatingMessage = true;
            _messageRequester.RequestPrevChatMessages(0);
        }

        /// <summary>
        /// Pages in older history; the requester ignores this while a previous page is pending or
        /// after an empty page.
        /// </summary>
        public void RequestPrevMessges(ulong chatIndex)
        {
            _messageRequester.RequestPrevChatMessages(chatIndex);
        }
        #endregion

        #region Message Add

        /// <summary>
        /// last picks the end: true appends a newer message at the tail, false puts an older one at
        /// the head, which is how history pages are loaded.
        /// </summary>
        public void AddMessage(MessageData data, bool last)
        {
            if (data.ChatType == CChatType.Message)
            {
                // Plain messages from the same user less than 60 seconds apart are folded into the
                // neighbouring bubble. Example: the tail says a at 12:00:00 and b arrives at
                // 12:00:45, so the tail becomes "a\nb"; at 12:01:00 the gap is 60 and b gets its
                // own node.
                if (last)
                {
                    if (this._messages.Last != null)
                    {
                        if (this._messages.Last.Value.Data.ChatType == CChatType.Message)
                        {
                            if (data.userIndex == this._messages.Last.Value.Data.userIndex)
                            {
                                var prev = this._messages.Last.Value.Data;

                                var timeSpan = data.sentTime.Subtract(prev.sentTime);
                                if (60 > timeSpan.TotalSeconds)
                                {
                                    // Both casts hold because only CommonChat reports ChatType
                                    // Message. The absorbed message's own chatIndex is not added
                                    // to _messageNodes.
                                    var commonMessageData = prev as CommonChat;
                                    var commonData = data as CommonChat;
                                    commonMessageData.chatMessage += string.Format("\n{0}", commonData.chatMessage);
                                    _UpdateMessage(commonMessageData);
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (this._messages.First != null)
                    {
                        if (this._messages.First.Value.Data.ChatType == CChatType.Message)
                        {
                            if (data.userIndex == this._messages.First.Value.Data.userIndex)
                            {
                                var prev = this._messages.First.Value.Data;

                                // When prepending, the head is the newer message, so the gap is
                                // the head's time minus the incoming time.
                                var timeSpan = prev.sentTime.Subtract(data.sentTime);
                                if (60 > timeSpan.TotalSeconds)
                                {
                                    var commonMessageData = prev as CommonChat;
                                    var commonData = data as CommonChat;
                                    // The older text goes first, so the bubble still reads in time
                                    // order from top to bottom.
                                    commonMessageData.chatMessage = string.Format("{0}\n{1}", commonData.chatMessage, commonMessageData.chatMessage);
                                    _UpdateMessage(commonMessageData);
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // A known chatIndex is a server update of a stored message: its data is swapped in
            // place and no node is made. Only unseen indexes reach the branch below, so
            // _messageNodes.Add never meets a duplicate key.
            if (!_UpdateMessage(data))
            {
                MessageContainer container = new MessageContainer(data);
                var node = new LinkedListNode<MessageContainer>(container);
                this._messageNodes.Add(data.chatIndex, node);

                // Donation requests go into both the open list and the sender's own list;
                // InvisibleRequestDonationList walks the sender's list to hide all of that user's
                // requests.
                if (data.ChatType == CChatType.Request_Donation)
                {
                    _AddRequestDonation(container);

                    if (_userRequestDonations.ContainsKey(data.userIndex))
                    {
                        _userRequestDonations[data.userIndex].Add(container);
                    }
                    else
                    {
                        List<MessageContainer> requestDonatationList = new List<MessageContainer>();
                        requestDonatationList.Add(container);

                        _userRequestDonations.Add(data.userIndex, requestDonatationList);
                    }
                }
                else if (data.ChatType == CChatType.Request_FriendlyBattle)
                {
                    // A hidden battle request clears the user's pending entry. A visible one is
                    // tracked only if none is pending yet.
                    if (data.visible == false)
                    {
                        _userRequestBattle.Remove(data.userIndex);
                    }
                    else
                    {
                        if (_userRequestBattle.ContainsKey(data.userIndex) == false)
                            _userRequestBattle.Add(data.userIndex, container);
                    }
                }
                else if (data.ChatType == CChatType.Opened_FriendlyBattle)
                {
                    // Once a battle has opened, the sender has no pending request left to hide on
                    // logout or a channel change.
                    if (_userRequestBattle.ContainsKey(data.userIndex))
                    {
                        _userRequestBattle.Remove(data.userIndex);
                    }
                }

                if (last)
                {
                    _messages.AddLast(node);
                }
                else
                {
                    _messages.AddFirst(node);
                }
            }
        }

        /// <summary>
        /// Returns true after swapping in the new data when chatIndex is already stored; false
        /// tells AddMessage to create a node.
        /// </summary>
        private bool _UpdateMessage(MessageData message)
        {
            if (_messageNodes.ContainsKey(message.chatIndex))
            {
                // Every visible open donation gets ForceUpdate here, not only this one, and this
                // happens before the data is swapped.
                if(_messageNodes[message.chatIndex].Value.Data.ChatType == CChatType.Request_Donation)
                {
                    // 리스트에 추가될일 이 없으므로 갱신
                    _UpdateRequestDonation();
                }

                // An update that hides a stored donation drops it from the open list; the sender's
                // per-user list still keeps the container.
                if (message.visible == false 
                    && _messageNodes[message.chatIndex].Value.Data.ChatType == CChatType.Request_Donation)
                    _RemoveReqestDonation(message.chatIndex);

                // Data is swapped on the shared container, so the per-user and open-request
                // dictionaries see the new data too, including a changed ChatType.
                _messageNodes[message.chatIndex].Value.Data = message;
                return true;
            }
            return false;
        }
        #endregion

        #region MessageProcess
        /// <summary>
        /// Entry point for live messages. updateLastMessage fires before the message is stored, and
        /// updatedMessageCallback fires after it.
        /// </summary>
        public void AddLastMessage(MessageData message)
        {
            if (updateLastMessage != null)
            {
                updateLastMessage.Invoke(message);
            }

            AddMessage(message, true);

            if(this.updatedMessageCallback != null)
            {
                this.updatedMessageCallback.Invoke();
            }
        }

        /// <summary>
        /// Only open donations whose data is still visible get ForceUpdate; hidden ones stay
        /// untouched.
        /// </summary>
        private void _UpdateRequestDonation()
        {
            var iter = this._requestDonationList.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Value.Data.visible)
                {
                    iter.Current.Value.ForceUpdate();
                }
            }
        }

        // 유저별로 들어온 도네이션 요청을 강제로 없앰
        public void InvisibleRequestDonationList(ulong userIndex)
        {
            // Hides every donation request this user posted, including ones already off the open
            // list. The per-user list is not emptied, so a repeat call touches the same containers
            // again.
            Debug.Log("[Donation]", "InvisibleRequestDonationList");
            List<MessageContainer> messageList;
            if (this._userRequestDonations.TryGetValue(userIndex, out messageList))
            {
                Debug.Log("[Donation]", " Found User");
                for (int i = 0, cnt = messageList.Count; i < cnt; i++)
                {
                    _RemoveReqestDonation(messageList[i].Data.chatIndex);
                    messageList[i].Data.visible = false;
                    messageList[i].ForceUpdate();
                }
            }
        }

        // 메시지가 존재하고 visible 상태인지
        public bool IsAliveMessage(ulong chatIndex)
        {
            // Unknown indexes count as not alive, the same as hidden ones.
            if (this._messageNodes.ContainsKey(chatIndex) && this._messageNodes[chatIndex].Value.Data.visible)
                return true;

            return false;
        }

        // 내가 올려서 살아 있는 도네이션 요청.
        public MessageContainer GetAliveMyRequestDonation(ulong userIndex)
        {
            // Returns the first visible open request posted by userIndex, or null; if there are
            // several, which comes first depends on Dictionary order.
            var iter = this._requestDonationList.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Value.Data.visible)
                {
                    // 내가 요청한 메시지일떄
                    if (iter.Current.Value.Data.userIndex == userIndex)
                    {
                        return iter.Current.Value;
                    }
                }
            }
            return null;
        }

        // 도네이션 요청 리스트에 추가
        private void _AddRequestDonation(MessageContainer container)
        {
            // A duplicate chat index is ignored, so the first container stays registered.
            if (!_requestDonationList.ContainsKey(container.Data.chatIndex))
            {
                _requestDonationList.Add(container.Data.chatIndex, container);
            }
        }

        // 도네이션 요청 리스트에서 제거
        private void _RemoveReqestDonation(ulong index)
        {
            if (_requestDonationList.ContainsKey(index))
            {
                _requestDonationList.Remove(index);
            }
        }

        private LinkedListNode<MessageContainer> _FindeMessage(ulong chatIndex)
        {
            if (_messageNodes.ContainsKey(chatIndex))
            {
                return _messageNodes[chatIndex];
            }
            return null;
        }
        

        // 해당 채팅 인덱스의 메세지 부터 최신 메세지까지의 갯수를 리턴
        public int GetMessageCountFrom(ulong chatIndex)
        {
            // Counts visible messages from this one forward, but the loop stops at the tail
            // without checking it, so the newest message is never counted. Example: A visible, B
            // hidden, C visible; starting at A gives 1, starting at C gives 0. An unknown index
            // gives -1.
            var node = _FindeMessage(chatIndex);
            if (node != null)
            {
                int count = 0;
                while(node.Next != null)
                {
                    if (node.Value.Data.visible)
                        count++;
                    node = node.Next;
                }
                return count;
            }
            return -1;
        }
        

        // 마지막 보이는 메세지를 가져온다.
        public LinkedListNode<MessageContainer> GetAvailableLastMessage()
        {
            // Walks back from the tail past hidden messages; returns null when the list is empty
            // or every message is hidden.
            if (_messages.Count <= 0)
                return null;

            var node = _messages.Last;
            while (node != null && !node.Value.Data.visible)
            {
                node = node.Previous;
            }
            return node;
        }

        public void InvisibleRequestDonationMessage(ulong chatIndex)
        {
            // Only indexes still on the open donation list are hidden. Each of them was added to
            // _messageNodes when it entered that list, so the lookup below finds it.
            if (this._requestDonationList.ContainsKey(chatIndex))
            {
                _RemoveReqestDonation(chatIndex);
                this._messageNodes[chatIndex].Value.Data.visible = false;
                this._messageNodes[chatIndex].Value.ForceUpdate();
            }
        }

        /// <summary>
        /// Sends one server record through the live path (prevAll false), so it is appended or
        /// replaces the stored copy.
        /// </summary>
        public void ForceUpdateMessage(WASObject_FamilyChat message)
        {
            WASObject_FamilyChat[] container = { message };
            _messageRequester.UpdateMessages(container, false);
        }

        public void ReqestChatMessage(ulong chatIndex)
        {
            _messageRequester.ReqestChatMessage(chatIndex);
        }
        #endregion

        #region Send Chat Data
        public void SendChatMessage(string message)
        {
            WAS_SEND_FAMILY_CHAT sendChat = new WAS_SEND_FAMILY_CHAT();
            // The reply's family_chat record is not added to the list here; only its index is
            // passed to ChatServerClient.SendWASUpdateDone.
            sendChat.reqData.chat_type = 1;
            sendChat.reqData.chat_msg = message;
            sendChat.reqData.chat_gun_master_id = 0;
            sendChat.reqData.chat_match_id = 0;
            sendChat.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "family_chat":
                        var recvMessage = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                        ChatServerClient.Instance.SendWASUpdateDone(recvMessage.family_chat_idx);
                        break;
                }

                // Every key is reported as Success, whether it was recognised or not.
                return WasDataResult.Success;
            };
            sendChat.Send(false);
        }
        #endregion

        #region Family Battle Request
        /// <summary>
        /// Called with the current channel members; pending battle requests from anyone not in the
        /// list are hidden.
        /// </summary>
        public void OnUpdateChanelUser(List<ulong> userList)
        {
            UpdateRequestBattle(userList);
        }

        public void LogOutUser(ulong userIndex)
        {
            ForceInvibleRequestBattle(userIndex);
        }

        public void UpdateRequestBattle(List<ulong> userList)
        {
            // 조건에 맞지 않는 요청.
            // 채팅방 사용자 정보 업데이트 시
            List<ulong> invalidRequest = new List<ulong>();

            // Keys are collected first and removed in a second loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            var iter = this._userRequestBattle.GetEnumerator();
            while (iter.MoveNext())
            {
                // 사용자가 리스트에 존재하는지.
                if (!userList.Contains(iter.Current.Key))
                {
                    invalidRequest.Add(iter.Current.Key);
                }
            }

            for (int i = 0, cnt = invalidRequest.Count; i < cnt; i++)
            {
                ForceInvibleRequestBattle(invalidRequest[i]);
            }
        }

        public void ForceInvibleRequestBattle(ulong userIndex)
        {
            if(_userRequestBattle.ContainsKey(userIndex))
            {
                // A container whose data has since been replaced by a battle result stays visible
                // and stays in the dictionary.
                if(_userRequestBattle[userIndex].Data.ChatType != CChatType.Result_FriendlyBattle)
                // 결과 대기중에 로그아웃 하면 못 받아서 안사라짐 스킵 쳐리
                {
                    _userRequestBattle[userIndex].Data.visible = false;
                    _userRequestBattle[userIndex].ForceUpdate();

                    _userRequestBattle.Remove(userIndex);
                }
            }
        }

        /// <summary>
        /// Handles the reply the same way as SendChatMessage: the updated record's index goes to
        /// SendWASUpdateDone.
        /// </summary>
        public void CancelFriendlyBattle(ulong messageIndex)
        {
            WAS_FAMILY_BATTLE_REQUEST_CANCLE _request = new WAS_FAMILY_BATTLE_REQUEST_CANCLE();
            _request.reqData.family_chat_idx = messageIndex;
            _request.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "family_chat":
                        var recvMessage = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                        ChatServerClient.Instance.SendWASUpdateDone(recvMessage.family_chat_idx);
                        break;
                }

                return WasDataResult.Success;
            };
            _request.Send(true);
        }
        #endregion

        #region Guild
        public void LeaveFromFamily()
        {
            // If the player is the only member, state is cleared locally and onLeaveFromFamily
            // gets null info and members, with no request sent.
            if (LocalUserData.Instance.family.family_member_count == 1)
                // 만약 내가 마지막 한명이었다면
            {
                EraseMessageList();
                LocalUserData.Instance.family = null;
                LocalUserData.Instance.family_member = null;
                if (onLeaveFromFamily != null)
                {
                    onLeaveFromFamily(null, null);
                }
                return;
            }

            // 서버에 요청함
            LeaveFromFamily(LocalUserData.Instance.family.family_idx);
        }

        /// <summary>
        /// Clears the timeline and local family data first, so handlers of the callback see the
        /// player without a family. The family is fetched only when onLeaveFromFamily has a
        /// listener, and kicked also asks SystemAlarmManager to recheck family info.
        /// </summary>
        public void LeaveFromFamily(ulong familyIndex, bool kicked = false)
        {
            EraseMessageList();
            LocalUserData.Instance.family = null;
            LocalUserData.Instance.family_member = null;
            if(kicked)
                SystemAlarmManager.Instance.CheckUserUserFamilyInfo();
            if (onLeaveFromFamily != null)
            {
                GetFamilyInfo(familyIndex, onLeaveFromFamily);
            }
        }

        public void GetFamilyInfo(ulong familyIndex, Action<WASObject_Family, WASObject_FamilyMember[]> successCallback = null)
        {
            // Checked once before sending, so the reply overwrites LocalUserData only if the
            // family matched when the request was made.
            bool isMyFamily = LocalUserData.Instance.IsMyFamily(familyIndex);

            WASObject_Family info = null;
            WASObject_FamilyMember[] members = null;

            WAS_GET_FAMILY_INFO _request = new WAS_GET_FAMILY_INFO();
            _request.reqData.family_idx = familyIndex;
            // The reader runs once per response key and fills the captured info and members; the
            // success handler then uses them, so either can be null if its key was missing.
            _request.resReadWasCustomDataFn += (_reader, _str) =>
            {
                switch (_str)
                {
                    case "search_family":
                        info = JsonMapper.ToObject<WASObject_Family>(_reader);
                        break;

                    case "search_family_member":
                        {
                            members = JsonMapper.ToObject<WASObject_FamilyMember[]>(_reader);
                        }
                        break;
                }

                return WasDataResult.Success;
            };
            _request.resWasDataSuccessFn += (_packet) =>
            {
                if (isMyFamily)
                {
                    LocalUserData.Instance.family = info;
                    LocalUserData.Instance.family_member = members;
                    // 우편 섹션에서 강퇴 당했다면 WAS_GET_FAMILY_MAIL_SECTION에서 갱신 안시켜주니까 강제로 갱신
                    RadioStation.UpdateMyFamilyInfo();
                    RadioStation.UpdateMyFamilyMember();
                }
                if (successCallback != null)
                {
                    successCallback(info, members);
                }
            };
            _request.Send(false);
        }
        #endregion
    }
}
