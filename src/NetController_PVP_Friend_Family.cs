/*
 * Runs one family battle from the match request to the result. A web auth call starts the match.
 * The matching server is then connected, attached and asked for a family match. A completed match
 * stores the room, address and opponent on the battle server client, and the matching connection
 * is closed. After the battle server connects, the opponent's data is fetched, the join is sent
 * after a delay, and loading, start and end packets fill NetworkRsvDataHolder and the owner
 * manager. Each step resets the timeout timer, and expiry cancels the match with that step's error
 * type.
 */
using BT2C;
using LitJson;
using MAFIA;
using MafiaDebug;
using MafiaPacket;
using MasterData;
using Nettention.Proud;
using Singleton;
using UnityEngine;

/// <summary>
/// Also serves as the base of the participant family controller, which replaces Req_MS_Match and
/// _CancelMatch.
/// </summary>
public class NetController_PVP_Friend_Family : NetControllerBase
{
    /// <summary>
    /// Set only in Req_WAS_Match. Req_MS_Match, Res_MS_Match_Register, Req_BS_Join and
    /// _CancelMatch4WAS all read info through it, so Req_WAS_Match has to run before them.
    /// </summary>
    protected BattleSceneManager_PVP_Friend_Family _battleSceneManager;
    /// <summary>
    /// Unscaled real time when the opponent's info arrived; _Join measures its 5 second limit from
    /// it.
    /// </summary>
    protected float joinStartTime;
    
    #region MonoBeheviour

    /// <summary>
    /// Wires web auth, matching and battle server events to this controller while enabled;
    /// OnDisable must remove exactly the same set, or a handler stays attached after the object is
    /// disabled.
    /// </summary>
    private void OnEnable()
    {
        // WebAuthServer
        WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate += Res_WAS_GetUerInfo;

        // MatchingServer
        MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;

        // BattleServer
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_StartBattle;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
    }

    private void OnDisable()
    {
        // WebAuthServer
        WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate -= Res_WAS_GetUerInfo;

        // MatchingServer
        MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;

        // BattleServer
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_StartBattle;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
    }

    #endregion
    
    #region Was
    /// <summary>
    /// Reports the finished family battle to the web auth server, using the match ID as the family
    /// chat index.
    /// </summary>
    public override void Req_Was_EndMatch()
    {
        BattleSceneManager_PVP_Friend_Family battleSceneManager_PVP_Friend_Family = OwnerManager as BattleSceneManager_PVP_Friend_Family;
        WAS_FAMILY_BATTLE_RESULT packet = new WAS_FAMILY_BATTLE_RESULT();
        packet.reqData.family_chat_idx = battleSceneManager_PVP_Friend_Family.info.matchID;
        // Runs once per custom section of the reply. A family_chat section acknowledges the chat
        // update and battle_result goes to GameManager. Any other key is skipped but still
        // reported as Success.
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            switch (_str)
            {
                case "family_chat":
                    WASObject_FamilyChat data = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                    Singleton<ChatServerClient>.Instance.SendWASUpdateDone(data.family_chat_idx);
                    break;
                case "battle_result":
                    Singleton.Singleton<GameManager>.Instance.WasCustomGameResultFn(_reader, _str);
                    break;
            }

            return WasDataResult.Success;
        };
        packet.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
        {
            Singleton.Singleton<GameManager>.Instance.WasErrorGameResultFn(_error);
        };
        // A network failure shows the unstable server popup and returns to the lobby only once the
        // player confirms it.
        packet.resNetErrorFn = (WASPacketBase _packet) =>
        {
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () =>
            {
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
            });
        };
        packet.Send(true);
    }

    public override void Req_WAS_Match()
    {
        _battleSceneManager = OwnerManager as BattleSceneManager_PVP_Friend_Family;
        // Starts the duel request. Res_WAS_Match_Reply, bound to the web auth match reply event,
        // replaces this 25 second timer.
        Singleton<CEO>.Instance.ReqDuel(true);
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.WAS_MATCH_FAIL);
        }, 25f);
    }

    public void Res_WAS_Match_Reply()
    {
        // A connect error stops the pending timer before cancelling, so the 10 second timeout does
        // not cancel a second time.
        Singleton<MatchingServerClient>.Instance.Connect((int _error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_FAIL);
        });

        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_TIMEOUT);
        }, 10f);
    }
    #endregion
    
    #region MatchingServer
    /// <summary>
    /// Connected to the matching server; attaching is the next step and is bounded by 10 seconds.
    /// </summary>
    public void Res_MS_Connect()
    {
        Singleton<MatchingServerClient>.Instance.Req_Attach();
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.MS_ENTER_FAIL);
        }, 10f);
    }

    /// <summary>
    /// Attach succeeded: the attach timer is dropped and the match request starts its own timer.
    /// </summary>
    public bool Res_MS_Attach_Reply()
    {
        _CancelTimOutTimer();

        Req_MS_Match();
        return true;
    }

    /// <summary>
    /// Asks for a family match under the shared match ID; the registration reply must arrive within
    /// 10 seconds.
    /// </summary>
    public override void Req_MS_Match()
    {
        Singleton<MatchingServerClient>.Instance.Req_FriendMatch(_battleSceneManager.info.matchID, BattleType.PVP_FamilyBattle);
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.MS_REGISTER_FAIL);
        }, 10f);
    }

    public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
    {
        // Registration confirmed: the chat server is told the match record is updated, then up to
        // 150 seconds are allowed for an opponent.
        Singleton<ChatServerClient>.Instance.SendWASUpdateDone(_battleSceneManager.info.matchID);
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.MS_MATCH_TIMOUT);
        }, 150f);
        return true;
    }

    public virtual bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
    {
        // Any match reply ends the wait. A code other than complete re-sends the request, which
        // restarts the 10 second registration timer, so non-complete replies retry until some step
        // times out.
        _CancelTimOutTimer();
        if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
        {
            Req_MS_Match();
            return true;
        }

        RadioStation.MatchReply();

        // Opponent and room are stored on the battle server client; Req_WAS_GetUerInfo later reads
        // vs_user_id from here.
        Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;
        Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
        // The port is narrowed to ushort, so 70000 would become 4464.
        Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
        Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
        // The matching connection is closed before the battle server connection starts.
        Singleton<MatchingServerClient>.Instance.Disconnect();

        Req_BS_Connect();
        return true;
    }

    #endregion

    #region BattleServer

    public void Req_BS_Connect()
    {
        Singleton<BattleServerClient>.Instance.Connect((int _error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetControllerBase.NetErrorType.BS_CONNECT_FAIL);
        });

        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.BS_CONNECT_TIMEOUT);
        }, 10f);
    }

    /// <summary>
    /// Battle server connected; the opponent's profile is fetched next.
    /// </summary>
    public void Res_BS_Connect()
    {
        Req_WAS_GetUerInfo();
    }

    /// <summary>
    /// Loads the opponent's battle profile by the vs_user_id stored in Res_MS_Match.
    /// </summary>
    public override void Req_WAS_GetUerInfo()
    {
        MafiaDebug.Debug.Log("[Friend]", "Req_WAS_GetUerInfo");

        RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);
        WAS_GET_BATTLE_USER_INFO packet = new WAS_GET_BATTLE_USER_INFO();
        packet.reqData.battle_account_idx = Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;
        // On success the 25 second timer stops and the enemy data loaded signals are raised.
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            _CancelTimOutTimer();
            RadioStation.EnemyDataLoaded();
            WASServerReceiver.WASGetUserInfo();
            MafiaDebug.Debug.Log("[Friend]", "Req_WAS_GetUerInfo userData recv");
        };

        // A data error calls the NetControllerBase cancel directly with NONE, bypassing this
        // class's override and its WAS cancel request.
        packet.resWasDataErrorFn += (WASObject_Error _error) =>
        {
            base._CancelMatch(NetControllerBase.NetErrorType.NONE, null);
        };

        packet.resNetErrorFn = (WASPacketBase _packet) =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.WAS_LOAD_OPPONENT_FAIL);     // 상대방 정보 조회를 실패 했습니다.
        };

        packet.Send(true);
        // The timer starts after Send to cover a reply that never comes; both the timeout and a
        // network error cancel with WAS_LOAD_OPPONENT_FAIL.
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetControllerBase.NetErrorType.WAS_LOAD_OPPONENT_FAIL);     // 상대방 정보 조회를 실패 했습니다.
        }, 25f);
    }

    /// <summary>
    /// Records unscaled real time before scheduling, so _Join can tell how late the delayed call
    /// actually ran.
    /// </summary>
    public void Res_WAS_GetUerInfo()
    {
        joinStartTime = Time.realtimeSinceStartup;
        Invoke("_Join", 3f);         // 로딩씬 진입 후 Join 을 시작할 시간.
    }

    /// <summary>
    /// Invoke counts scaled game time, but this check uses real time. At timeScale 1 about 3
    /// seconds pass and the join goes ahead. At timeScale 0.5 the call runs after roughly 6 real
    /// seconds, which reaches the 5 second limit and cancels the battle.
    /// </summary>
    private void _Join()
    {
        //------------------------------------------------------------------------
        // 로딩 Timeout 검사
        if (Time.realtimeSinceStartup - joinStartTime >= 5f)
        {
            _CancelBattle(NetErrorType.BS_JOIN_TIMEOUT); // 배틀서버 공격대기시간을 초과하였습니다. 다시 시도해 주세요
            return;
        }

        RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
        Req_BS_Join();
    }

    /// <summary>
    /// Sends the battle join with the match's map and the family friend game mode. It then sends a
    /// start notice to the web auth server with ai_battle set to 1, with no reply handlers
    /// attached.
    /// </summary>
    public virtual void Req_BS_Join()
    {
        MafiaDebug.Debug.Log("[Friend]", "Req_BS_Join");
        MafiaPacket.BattleOptionInfo info = new MafiaPacket.BattleOptionInfo();
        info.map_id = (int)_battleSceneManager.info.mapID;
        info.game_mode = MafiaPacket.GameMode.PVP_FAMILY_FRIEND;
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendJoin(info);

        WAS_START_PVP was = new WAS_START_PVP();
        was.reqData.ai_battle = 1;
        was.Send(true);
    }

    /// <summary>
    /// Stores the player ID, host ID, spawn data and wave data from the server. It sets the owner's
    /// loadingInfo before the map, player and loading setup that read it.
    /// </summary>
    public bool Res_BS_StartLoad(HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
    {
        MafiaDebug.Debug.Log("[Friend]", "Res_BS_StartLoad");

        Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
        Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;

        Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
        Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;

        OwnerManager.loadingInfo = loading_info;
        _SetMapInfo(); // 맵 정보 세팅.
        _PreparePlayers(); // 플레이어 준비
        _StartLoading(); // 공용 로딩준비

        // Player loading gets the spawn data directly as well as through the holder.
        _StartLoadingPlayerInfo(spawninfo); // 플레이어 로딩

        return true;
    }

    /// <summary>
    /// If the battle end already arrived during loading, the stored result is applied at once and
    /// no ready packet is sent.
    /// </summary>
    public override void Req_BS_Ready()
    {
        if (Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo != null)
        {
            BattleEnd(Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo);
            return;
        }

        base.Req_BS_Ready();
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendReady();
    }

    public bool Res_BS_StartBattle(HostID remote, RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
    {
        Singleton<CEO>.Instance.BattleStart();
        return true;
    }
			
    public bool Res_BS_BattleEnd(HostID remote, RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info)
    {
        // Stored before the state check, so Req_BS_Ready can finish the battle later when the end
        // arrives early.
        Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo = battle_end_info;

        MafiaDebug.Debug.Log("[Loading]", " Res_BS_BattleEnd Close");

        // LoadEnd only announces the early end. ReadyToGo and Duel end the battle now. Other
        // states keep the stored result and return true.
        if (OwnerManager.battleState == BattleState.LoadEnd)
        {
            RadioStation.DuelLoadEnd();
            return true;
        }
        else if (OwnerManager.battleState == BattleState.ReadyToGo)
        {
            return BattleEnd(Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo);
        }
        else if (OwnerManager.battleState == BattleState.Duel)
        {
            return BattleEnd(battle_end_info);
        }
        else
        {
            return true;
        }
    }

    #endregion

    /// <summary>
    /// Error types ordered before END_WAS also withdraw the family match on the web auth server;
    /// the base cancel runs in every case.
    /// </summary>
    protected override void _CancelMatch(NetErrorType type, System.Action callback = null)
    {
        if (type < NetErrorType.END_WAS)
            _CancelMatch4WAS();

        base._CancelMatch(type, callback);
    }

    /// <summary>
    /// Asks the web auth server to cancel the family match for the cached match ID. A family_chat
    /// section in the reply is acknowledged to the chat server, other sections are ignored, and no
    /// error handlers are attached.
    /// </summary>
    private void _CancelMatch4WAS()
    {
        WAS_FAMILY_BATTLE_REQUEST_CANCLE packet = new WAS_FAMILY_BATTLE_REQUEST_CANCLE();
        packet.reqData.family_chat_idx = _battleSceneManager.info.matchID;
        packet.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            switch (_str)
            {
                case "family_chat":
                    WASObject_FamilyChat data = JsonMapper.ToObject<WASObject_FamilyChat>(_reader);
                    Singleton<ChatServerClient>.Instance.SendWASUpdateDone(data.family_chat_idx);
                    break;
            }

            return WasDataResult.Success;
        };
        packet.Send(true);
    }


}
