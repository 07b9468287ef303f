/*
 * Keeps one client connection to the chat server and translates between game code and the server's
 * remote calls: outgoing requests go through the C2S proxy, and incoming calls arrive through S2C
 * stub delegates wired up in Start. Update pumps the network client each frame, sends donation
 * notices once they are due, and performs any reconnect flagged by the join, leave or disconnect
 * paths. A successful join starts a chain: duplicate-login check, lobby channel entry, family
 * channel entry when the user has a family, then a chat list refresh. Init must run before sending
 * so the user id and nickname are set, and Start before Connect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Nettention.Proud;
using Singleton;
using MAFIA.Chat;
using MafiaDebug;
using DefsEnum;
using MasterData;

public class ChatServerClient : Singleton<ChatServerClient>
{
    /// <summary>
    /// Used as the connect target unless isConnectToTestServer is set, in which case Connect uses a
    /// fixed address and port instead.
    /// </summary>
    public string server_ip;
    public ushort server_port;
    public bool isConnectToTestServer;

    public float connectingDelay = 3f;
    public uint maxConnectCount = 3;
    public System.Action onReconnect;

    public System.Action onSuccessFamilyFriendlyBattleMatch;
    public System.Action<int, ulong> onResponseFriendlyBattleMatch;

    /// <summary>
    /// Account ids of family members currently online; RecvUpdateGuildUserInfo replaces the whole
    /// list and then raises onUpdateOnlineMember.
    /// </summary>
    public List<ulong> onlineMembers = new List<ulong>();
    public System.Action onUpdateOnlineMember;

    public int OnlineMemberCount { get { return onlineMembers.Count; } }
    public ConnectionState connectionState;

    /// <summary>
    /// Chat channel assigned by the server; it stays -1 until RecvEnterChanel stores the first
    /// assignment, and later SendEnterChanel calls send the stored value, so a reconnect asks for
    /// the same channel.
    /// </summary>
    private int _chanelIndex = -1;
    private ulong _myUserID;
    private string _myUserName;

    /// <summary>
    /// Counts Connect attempts since the last Disconnect; it is compared against maxConnectCount
    /// and reset to 0 in Disconnect.
    /// </summary>
    private uint   _tryConnectTime;
    /// <summary>
    /// Set when a join fails or a disconnect asks for a reconnect; Update clears it and calls
    /// Connect once, so at most one attempt is made per frame.
    /// </summary>
    private bool   _shouldConnect;
    private NetClient _netClient;
    private C2S.Proxy _proxy;
    private S2C.Stub _stub;

    /// <summary>
    /// Donation notices waiting to be sent, with at most one entry per message index; Update sends
    /// and removes each entry whose sendTime has passed.
    /// </summary>
    private List<DelayedDonationUpdate> _delayedDonationWASUpdate = new List<DelayedDonationUpdate>();

    /// <summary>
    /// The current family index, or 0 when the user has no family; SendEnterGuildChanel and several
    /// receive handlers treat 0 as having no family.
    /// </summary>
    private ulong FamilyIndex
    {
        get
        {
            if (Singleton<LocalUserData>.Instance.family != null)
                return Singleton<LocalUserData>.Instance.family.family_idx;

            return 0;
        }
    }

    public void Init()
    {
        _myUserID = Singleton<LocalUserData>.Instance.account_idx;
        _myUserName = Singleton<LocalUserData>.Instance.user_nickname;
    }

    public void Start()
    {
        // The proxy and stub are attached before any Connect, so outgoing calls have a path and
        // incoming calls reach the delegates registered below.
        _proxy = new C2S.Proxy();
        _stub = new S2C.Stub();

        _netClient = new NetClient();
        if (_netClient != null)
        {
            _netClient.AttachProxy(_proxy);
            _netClient.AttachStub(_stub);
        }

        if(_netClient != null)
        {
            // A failed join sets _shouldConnect, so Update tries Connect again on the next frame;
            // a successful join starts the login chain.
            _netClient.JoinServerCompleteHandler = new NetClient.JoinServerCompleteDelegate(
            (ErrorInfo info, ByteArray replyFromServer) =>
            {
                if (info.errorType == ErrorType.Ok)
                {
                    JoinServerComplete();
                }
                else
                {
                    _shouldConnect = true;
                }
            });

            // Losing the server goes through Disconnect with reconnect enabled, which resets the
            // attempt counter and schedules a new Connect.
            _netClient.LeaveServerHandler = new NetClient.LeaveServerDelegate(
            (ErrorInfo info) =>
            {
                Disconnect();
            });

            _netClient.ErrorHandler = new NetClient.ErrorInfoDelegate(
            (ErrorInfo info) =>
            {
                MafiaDebug.Debug.Log("[Nettention]", "ErrorHandler");

                string localText = "sever Error.\n" + info.comment;

                PopupManager.InfoOK(localText, null);
            });
        }


        _stub.S2CReEnterCh += new S2C.Stub.S2CReEnterChDelegate(RecvEnterChanel);
        _stub.S2CReMakeGuild += new S2C.Stub.S2CReMakeGuildDelegate(RecvMakeGuild);

        _stub.S2CReEnterGuild_Channel += new S2C.Stub.S2CReEnterGuild_ChannelDelegate(RecvEnterGuildChanel);
        _stub.S2CWasUpdateDone += new S2C.Stub.S2CWasUpdateDoneDelegate(RecvWASUpdateDone);
        _stub.S2CDonatedWASUpdateDone += new S2C.Stub.S2CDonatedWASUpdateDoneDelegate(RecvDonatedWASUpdate);

        _stub.S2CSuccInsertFriendMatch += new S2C.Stub.S2CSuccInsertFriendMatchDelegate(RecvSuccInsertFriendlyMatch);

        _stub.S2CKickUser += new S2C.Stub.S2CKickUserDelegate(RecvKickUser); //자신을 추방하겠다.
        _stub.S2CUpdate_GuildInfo += new S2C.Stub.S2CUpdate_GuildInfoDelegate(RecvUpdateGuildInfo);//길드정보 갱신
        _stub.S2CSystemMsg += new S2C.Stub.S2CSystemMsgDelegate(RecvSystemMessage);//시스템 메시지

        _stub.S2CReOut_of_Guild_Channel += new S2C.Stub.S2CReOut_of_Guild_ChannelDelegate(RecvOutGuildChanel);
        _stub.S2CReFail += new S2C.Stub.S2CReFailDelegate(RecvFailToDuplicatedLogin);

        _stub.S2CLogout += new S2C.Stub.S2CLogoutDelegate(RecvUserLogOut);

        _stub.S2C_Update_GuildUserIDxInfo += new S2C.Stub.S2C_Update_GuildUserIDxInfoDelegate(RecvUpdateGuildUserInfo);
        _stub.S2CReOut_of_Guild_ChannelForGuildMember += new S2C.Stub.S2CReOut_of_Guild_ChannelForGuildMemberDelegate(RecvOutGuildChanelForAll);


        _stub.S2CResponse_FriendlyBattle += new S2C.Stub.S2CResponse_FriendlyBattleDelegate(Response_FriendlyBattle);
        _stub.S2CRequest_FriendlyBattle += new S2C.Stub.S2CRequest_FriendlyBattleDelegate(Rcv_FriendlyBattle);// 친선전 요청이 왔다.
        _stub.S2CCancel_FriendlyBattle += new S2C.Stub.S2CCancel_FriendlyBattleDelegate(Rcv_CancelFriendlyBattle);// 친선전 요청이 취소됐다.
    }

    /// <summary>
    /// Releases the network client before the base singleton cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        if (_netClient != null)
            _netClient.Dispose();

        base.OnDestroy();
    }


    // 로비에 진입하겠다.
    public void Connect()
    {
        // When already connected, the connect is skipped and the login chain runs again directly.
        if( IsConnected() )
        {
            JoinServerComplete();
            return;
        }

        // The post-increment compares the count from before this attempt. With maxConnectCount 3,
        // the first three attempts see 0, 1 and 2, and only the fourth and later show the failure
        // notice; the connect below runs in every case.
        if (_tryConnectTime++ >= maxConnectCount) 
        {
            Singleton.Singleton<CEO>.Instance.ShowFaiedToConnectToChatServer();
        }

        if (_netClient != null)
        {
            NetConnectionParam param = new NetConnectionParam();
            if ( isConnectToTestServer)
            {
                param.serverIP = "192.168.0.103";
                param.serverPort = 17000;
            }
            else
            {
                param.serverIP = server_ip;
                param.serverPort = server_port;
            }

            // The client sends this protocol version with the connect request, and it has to match
            // the server's for the join to succeed.
            param.protocolVersion = new Nettention.Proud.Guid("{0x3ae33249,0xecc6,0x4980,{0xbc,0x5d,0x7b,0xa,0x99,0x9c,0x7,0x39}}");
            _netClient.Connect(param);
        }
    }

    public void Disconnect(bool reconnetable = true)
    {
        // The attempt counter is reset so that a reconnect starts a fresh count; the remaining
        // work is deferred to the coroutine.
        _tryConnectTime = 0;
        StartCoroutine(_Disconnect(reconnetable));
    }

    public bool IsConnected()
    {
        if( _netClient != null && _netClient.HasServerConnection())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// When reconnectable, waits one frame and then replaces the join handler with one that also
    /// raises onReconnect after a successful join. In both cases _shouldConnect is set, so Update
    /// calls Connect.
    /// </summary>
    private IEnumerator _Disconnect(bool reconnectable)
    {
        if(reconnectable)
        {
            yield return null;
            _netClient.JoinServerCompleteHandler = new NetClient.JoinServerCompleteDelegate(
                (ErrorInfo info, ByteArray replyFromServer) =>
            {
                if (info.errorType == ErrorType.Ok)
                {
                    JoinServerComplete();

                    if (onReconnect != null)
                        onReconnect();
                }
                else
                {
                    _shouldConnect = true;
                }
            });
        }

        _shouldConnect = true;
    }

    public bool IsOnlineUser(ulong userAccout)
    {
        if (onlineMembers.Contains(userAccout))
        {
            return true;
        }

        return false;
    }

    public void JoinServerComplete()
    {
        SendCheckDupliLogin();
    }

    public void Update()
    {
        if (_netClient != null)
        {
            _netClient.FrameMove();
        }

        if(0 < _delayedDonationWASUpdate.Count )
        {
            // A snapshot array is taken first so entries can be removed from the list during the
            // loop; each due entry is sent once and then dropped.
            DelayedDonationUpdate[] toRemove = _delayedDonationWASUpdate.Where(x => x.sendTime <= Time.time).ToArray();
            for(int i = 0, max = toRemove.Length; i < max; i++)
            {
                _SendDonationWASUpdateDone(toRemove[i]);
                _delayedDonationWASUpdate.Remove(toRemove[i]);
            }
        }

        if (_shouldConnect)
        {
            _shouldConnect = false;
            Connect();
        }
    }



    public void SendCheckDupliLogin()
    {
        // First step after joining; the server answers through RecvFailToDuplicatedLogin.
        _proxy.C2SDupli_Login(HostID.HostID_Server, RmiContext.SecureReliableSend, _myUserID);
    }

    //Chanel으로 들어갈 때만 설정하고 그후엔 사용하지 안는다
    public void SendEnterChanel()
    {
        // Sends the device OS type and language along with the channel index; the reply arrives in
        // RecvEnterChanel.
        string language = Singleton<PlatformManager>.Instance.nativeManager.GetLanguageCode();//설정 언어
        string deviceType = Singleton<PlatformManager>.Instance.nativeManager.OS_Type.ToString();

        _proxy.C2SEnterCh(HostID.HostID_Server, RmiContext.SecureReliableSend, deviceType, language, _chanelIndex, _myUserID, _myUserName);
    }

    public void SendMakeGuild(ulong guildID, string guildName)
    {
        _proxy.C2SMakeGuild(HostID.HostID_Server, RmiContext.SecureReliableSend, guildID, guildName, _myUserID, _myUserName);
    }

    public void SendEnterGuildChanel(bool isNewUser)
    {
        // Nothing is sent when the user has no family, that is, when FamilyIndex is 0.
        if (0 < FamilyIndex)
        {
            _proxy.C2SEnterGuild_Channel(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex, _myUserID, _myUserName, isNewUser);
        }
    }

    public void SendOutGuildChanel()
    {
        _proxy.C2SOut_of_Guild_Channel(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex, _myUserID, _myUserName);
    }

    public void SendDonatedWASUpdateDone(ulong infoIndex, ulong to, uint gunID, uint count, string from, float delay)
    {
        // Queues the notice instead of sending it, and a second call for the same infoIndex adds
        // its count and moves the send time. For example, a call at time 10 with count 1 and delay
        // 2 gives sendTime 12. A call at time 11 with count 2 and delay 2 then makes the entry
        // count 3 with sendTime 13, so one message carrying 3 goes out. The to, gunID and from
        // values of the later call are not used.
        float sendTime = Time.time + delay;

        int find = _delayedDonationWASUpdate.FindIndex((x) => x.messageIndex == infoIndex);
        if (0 <= find)
        { 
            _delayedDonationWASUpdate[find].count += count;
            _delayedDonationWASUpdate[find].sendTime = sendTime;
            return;
        }

        _delayedDonationWASUpdate.Add(new DelayedDonationUpdate(infoIndex, to, gunID, count, from, sendTime));
    }

    private void _SendDonationWASUpdateDone(DelayedDonationUpdate delayed)
    {
        // FamilyIndex is read when the notice is sent, not when it was queued; gun id and count
        // are cast to int for the call.
        _proxy.C2SDonatedWASUpdateDone(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex,
            delayed.messageIndex, delayed.toUserIndex, (int)delayed.gunID, (int)delayed.count, delayed.fromUserName);
    }


    public void SendWASUpdateDone(ulong infoIndex)
    {
        _proxy.C2SWasUpdateDone(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex, infoIndex);
    }

    public void SendGuildInfoUpdate()
    {
        _proxy.C2SUpdate_GuildInfo(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex);
    }

    public void SendMakeFamilyFriendlyMatch(ulong matchIndex)
    {
        _proxy.C2SMakeFriendMatch(HostID.HostID_Server, RmiContext.SecureReliableSend, matchIndex);
    }
    //친선전을 취소해 달라
    public void SendCancelFriendlyMatch(ulong from_account, ulong to_account)
    {
        _proxy.C2SCancel_FriendlyBattle(HostID.HostID_Server, RmiContext.SecureReliableSend, from_account, to_account);
    }

    //친선전 메시지를 보내자
    public void SendMakeFriendlyMatch(ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, string from_sfamilyName, int from_nfamilyidx)
    {
        _proxy.C2SRequest_FriendlyBattle(HostID.HostID_Server, RmiContext.SecureReliableSend, from_user_id, from_name, from_Lv, from_fame, to_user_id, mapid, game_type, from_sfamilyName, from_nfamilyidx);
    }
    // 나에게 온 친선전에 대해 응답한다

    public void ResponseFriendlyMatch(ulong from_user_id, int reason, ulong match_idx)
    {
        _proxy.C2SResponse_FriendlyBattle(HostID.HostID_Server, RmiContext.SecureReliableSend, from_user_id, reason, match_idx);
    }

    public void SendSuccInsertFriendlyMatch(ulong matchIndex)
    {
        _proxy.C2SSuccInsertFriendMatch(HostID.HostID_Server, RmiContext.SecureReliableSend, matchIndex);
    }

    public void SendKickUser(ulong targetUserIndex)
    {
        //길드장이 유저를 추방하기
        _proxy.C2SKickUser(HostID.HostID_Server, RmiContext.SecureReliableSend, FamilyIndex, targetUserIndex);
    }

    //-------------- Send Alert Message Start ------------------------
    [ContextMenu("SendChallengeVictoryTest")]
    public void SendChallengeVictory()
    {
        // The ContextMenu attribute also lets this run from the component's menu in the Unity
        // editor.
        MasterData.WASObject_ChellengeInfo playingInfo = null;
        playingInfo = Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();

        // Nothing is sent when no challenge is being played.
        if (playingInfo == null) return;

        string name = string.Empty;
        uint victory = 0;
        uint challengeID = 0;

        // Event and normal challenges come from separate master tables; each supplies the name,
        // win count and id sent below.
        if (playingInfo.IsEvent)
        {
            MasterChallengeEvent challengeEventMaster = MasterTable.Instance.GetMasterChallengeEvent(playingInfo.challenge_master_id);
            name = challengeEventMaster.Name;
            victory = challengeEventMaster.MaxWinCount;
            challengeID = challengeEventMaster.ID;
        }
        else
        {
            MasterData.MasterChallengeNormal challengeNomalMaster = MasterTable.Instance.GetMasterChallengeNormal(playingInfo.challenge_master_id);
            name = challengeNomalMaster.Name;
            victory = challengeNomalMaster.MaxWinCount;
            challengeID = challengeNomalMaster.ID;
        }

        // The message body joins the nickname, the challenge name prefixed with a caret, and the
        // win count with slashes; nickname player1, name Gold Cup and 5 wins give player1/^Gold
        // Cup/5.
        _proxy.C2SCuckoo(HostID.HostID_Server, RmiContext.SecureReliableSend, (int)challengeID, string.Format("{0}/{1}/{2}", Singleton<LocalUserData>.Instance.user_nickname, string.Format("^{0}", name), victory.ToString()));
    }
    //-------------- Send Alert Message End ------------------------

    public bool RecvEnterChanel(HostID remote, RmiContext rmiContext, ulong user_id, int ch)
    {
        // Stores the assigned channel for later entries, then continues the chain into the family
        // channel.
        _chanelIndex = ch;
        SendEnterGuildChanel(false);

        return true;
    }

    public bool RecvMakeGuild(HostID remote, RmiContext rmiContext, int ch, ulong Guild_idx, ulong user_id, bool bResult)
    {
        // Creating a guild leads straight into joining the family channel, which is sent only if
        // FamilyIndex is already non-zero.
        SendEnterGuildChanel(false);
        return true;
    }

    public bool RecvEnterGuildChanel(HostID remote, RmiContext rmiContext, ulong user_id, ulong Guild_idx, string Guild_name)
    {
        // Last step of the login chain: the chat message list is reloaded once the family channel
        // has been joined.
        Singleton<ChatManager>.Instance.RefreshMessageList();

        return true;
    }
    public bool RecvUpdateGuildInfo(HostID remote, RmiContext rmiContext, ulong Guild_idx)
    {
        // Refetches info for the user's own family, whichever Guild_idx the server named.
        if (FamilyIndex != 0)
        {
            Singleton<ChatManager>.Instance.GetFamilyInfo(FamilyIndex, null);
        }

        return true;
    }

    public bool RecvUpdateGuildUserInfo(HostID remote, RmiContext rmiContext, System.Collections.Generic.List<ulong> UserIDxArray)
    {
        // The list is cleared and refilled, so it holds exactly the ids from the latest update;
        // ChatManager then receives this same list instance.
        onlineMembers.Clear();
        for( int i = 0, max = UserIDxArray.Count; i < max; i++)
        {
            onlineMembers.Add(UserIDxArray[i]);
        }

        Singleton<ChatManager>.Instance.OnUpdateChanelUser(onlineMembers);

        if (onUpdateOnlineMember != null)
            onUpdateOnlineMember();

        return true;
    }

    public bool RecvOutGuildChanel(HostID remote, RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name) { return true; }

    public bool RecvOutGuildChanelForAll(HostID remote, RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name)
    {
        // Hides the pending donation requests of the member who left the family channel.
        Singleton<ChatManager>.Instance.InvisibleRequestDonationList(user_id);
        return true;
    }

    public bool RecvFailToDuplicatedLogin(HostID remote, RmiContext rmiContext, int ncode)
    {
        // Only error code 100 stops the chain; any other code lets the client enter the lobby
        // channel.
        if( IsErrorMessage(ncode) == false)
        {
            SendEnterChanel();
        }

        return true;
    }

    public bool RecvWASUpdateDone(HostID remote, RmiContext rmiContext, ulong Guild_idx, ulong info_idx)
    {
        if (FamilyIndex != 0)
        {
            Singleton<ChatManager>.Instance.ReqestChatMessage(info_idx);
        }

        return true;
    }

    public bool RecvDonatedWASUpdate(HostID remote, RmiContext rmiContext, ulong info_idx, ulong to, int gunID, int count,  string fromUserName)
    {
        if (FamilyIndex != 0)
        {
            Singleton<ChatManager>.Instance.ReqestChatMessage(info_idx);
        }

        // The chat refresh applies to every family member, but the donation alarm goes only to the
        // recipient; gun id and count are cast from int to uint.
        if( _myUserID == to )
        {
            Singleton<SystemAlarmManager>.Instance.AddDonationAlarm((uint)gunID, (uint)count, fromUserName);
        }

        return true;
    }

    public bool RecvSuccInsertFriendlyMatch(HostID remote, RmiContext rmiContext, ulong Guild_idx, string sUserName, ulong match_idx)
    {
        if (onSuccessFamilyFriendlyBattleMatch != null)
            onSuccessFamilyFriendlyBattleMatch();

        return true;
    }

    public bool RecvKickUser(HostID remote, RmiContext rmiContext, ulong Guild_idx, ulong user_id)
    {
        // Leaves the family only when the kick names the user's current family.
        if( FamilyIndex == Guild_idx )
        {
            Singleton<ChatManager>.Instance.LeaveFromFamily(Guild_idx, true);
        }

        return true;
    }

    public bool RecvSystemMessage(HostID remote, RmiContext rmiContext, int nSystemIdx, string msg)
    {
        // There are three cases: a non-zero id with text passes both; a non-zero id with empty
        // text passes null as the text; id 0 passes the text alone with id 0.
        if (nSystemIdx != 0 && msg != string.Empty)
        {
            Singleton<SystemAlarmManager>.Instance.AddSystemServerAlarm((uint)nSystemIdx, msg);
        }
        else if (nSystemIdx != 0)
        {
            Singleton<SystemAlarmManager>.Instance.AddSystemServerAlarm((uint)nSystemIdx, null);
        }
        else
        {
            Singleton<SystemAlarmManager>.Instance.AddSystemServerAlarm(0, msg);
        }
        return true;
    }

    public bool RecvUserLogOut(HostID remote, RmiContext rmiContext, ulong Guild_idx, ulong user_id)
    {
        Singleton<ChatManager>.Instance.LogOutUser(user_id);

        return true;
    }

    public bool Response_FriendlyBattle(HostID remote, RmiContext rmiContext, int  reason, ulong match_idx)
    {
        if (onResponseFriendlyBattleMatch != null)
            onResponseFriendlyBattleMatch(reason, match_idx);

        return true;
    }
    //친선전 요청이 왔다
    public bool Rcv_FriendlyBattle(HostID remote, RmiContext rmiContext, ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, ulong match_idx, string from_sfamilyName, int from_nfamilyidx)
    {
        //자신의 캐릭을 검사해서 제한
        if( ResponseFriendlyBattlePopup.CanOpenFriendlyBattle() )
        {
            // Shows the accept or decline popup when allowed; otherwise it replies at once with
            // reason code 3 and shows nothing.
            PopupManager.Open<ResponseFriendlyBattlePopup>(new ResponseFriendlyBattlePopupData(from_user_id, from_name, from_Lv, from_fame, to_user_id, mapid, game_type, match_idx, from_sfamilyName, from_nfamilyidx));
        }
        else
        {
            ResponseFriendlyMatch(from_user_id, 3, match_idx);
        }

        return true;
    }
    //친선전 요청이 취소됐다
    public bool Rcv_CancelFriendlyBattle(HostID remote, RmiContext rmiContext, ulong from_user_id, ulong to_user_id)
    {
        // CEO ShutDown runs on every cancel. The info popup appears only if the request popup is
        // still open, and closing the info popup also closes the request popup.
        Singleton<CEO>.Instance.ShutDown();
        
        if(PopupManager.IsOpendPopup<ResponseFriendlyBattlePopup>())
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(InfoPopupType.OK, Localization.Get("Friendly_Battle_State_Cancel"), (System.Action)null, null)
                , null, (x) => 
                {
                    PopupManager.Close<ResponseFriendlyBattlePopup>();
                });
        }

        return true;
    }
    private bool IsErrorMessage(int code)
    {
        // Code 100 shows the already-logged-in notice and returns true; every other code returns
        // false.
        switch( code )
        {
            case 100://중복 로그인 알림 처리
                Singleton<CEO>.Instance.ShowAlreadyLogin();
                return true;
        }

        return false;
    }
}
