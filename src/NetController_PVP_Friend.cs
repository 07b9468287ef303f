using System;
using UnityEngine;

public class NetController_PVP_Friend : NetControllerBase
{
    protected BattleSceneManager_PVP_Friend _battleSceneManager;

    #region UnityMessage

    private void OnEnable()
    {
        WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate += Res_WAS_GetUerInfo;

        MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;

        BattleServerClient.Instance.RcvJoinServerComplete += Res_BS_Connect;
        BattleServerClient.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
        BattleServerClient.Instance.S2CStub.BattleStart += Res_BS_StartBattle;
        BattleServerClient.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
        BattleServerClient.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
    }

    private void OnDisable()
    {
        WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate -= Res_WAS_GetUerInfo;

        MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;

        BattleServerClient.Instance.RcvJoinServerComplete -= Res_BS_Connect;
        BattleServerClient.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
        BattleServerClient.Instance.S2CStub.BattleStart -= Res_BS_StartBattle;
        BattleServerClient.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
        BattleServerClient.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
    }

    #endregion // UnityMessage

    #region WAS

    public override void Req_Was_EndMatch()
    {
        WAS_END_FRIENDLY_BATTLE was = new WAS_END_FRIENDLY_BATTLE();
        was.reqData.room_id = BattleServerClient.Instance.battleStartInfo.room_id;

        was.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
        {
            switch (_str)
            {
                case "battle_result":
                    GameManager.Instance.WasCustomGameResultFn(_reader, _str);
                    break;
            }
            return WasDataResult.Success;
        };
        was.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            LocalUserDataContainer.Instance.ClearTempBattleUser();
        };
        was.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
        {
            GameManager.Instance.WasErrorGameResultFn(_error);
        };
        was.resNetErrorFn += (WASPacketBase _packet) =>
        {
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), delegate ()
            {
                GameManager.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
            });
        };

        was.Send(true);
    }

    #endregion // WAS

    #region ISSS

    public override void Req_WAS_Match()
    {
        _battleSceneManager = OwnerManager as BattleSceneManager_PVP_Friend;
        CEO.Instance.ReqDuel(true);
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.WAS_MATCH_FAIL), 25.0f);
    }

    public void Res_WAS_Match_Reply()
    {
        MatchingServerClient.Instance.Connect((_error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.MS_CONNECT_FAIL);
        });
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_CONNECT_TIMEOUT), 10.0f);
    }

    public void Res_MS_Connect()
    {
        MatchingServerClient.Instance.Req_Attach();
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_ENTER_FAIL), 10.0f);
    }

    public bool Res_MS_Attach_Reply()
    {
        _CancelTimOutTimer();
        Req_MS_Match();
        return true;
    }

    public override void Req_MS_Match()
    {
        MatchingServerClient.Instance.Req_AcceptFriendMatch(_battleSceneManager.info.matchID, MafiaPacket.BattleType.PVP_Friendlybattle);
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_REGISTER_FAIL), 10.0f);
    }

    public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
    {
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_MATCH_TIMOUT), 150.0f);
        return true;
    }


    public virtual bool Res_MS_Match(
        ulong user_id,
        ulong vs_user_id,
        string room_id,
        int type,
        string server_ip,
        int server_port,
        int code,
        ulong sMatch_Time
        )
    {
        _CancelTimOutTimer();
        if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
        {
            Req_MS_Match();
            return true;
        }

        RadioStation.MatchReply();
        
        BattleServerClient.Instance.battleStartInfo.user_id = user_id;
        BattleServerClient.Instance.battleStartInfo.vs_user_id = vs_user_id;
        BattleServerClient.Instance.battleStartInfo.room_id = room_id;

        BattleServerClient.Instance.m_server_ip = server_ip;
        BattleServerClient.Instance.m_server_port = (UInt16)server_port;
        BattleServerClient.Instance.m_BattleType = (MafiaPacket.BattleType)type;

        MatchingServerClient.Instance.Disconnect();

        Req_BS_Connect();
        return true;
    }

    #endregion // MS

    #region BS

    public void Req_BS_Connect()
    {
        BattleServerClient.Instance.Connect((_error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.BS_CONNECT_FAIL);
        });
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.BS_CONNECT_TIMEOUT), 10.0f);
    }


    public void Res_BS_Connect()
    {
        Req_WAS_GetUerInfo();
    }

    public override void Req_WAS_GetUerInfo()
    {
        MafiaDebug.Debug.Log("[Friend]", "Req_WAS_GetUerInfo");
        RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);

        WAS_GET_FRIENDLY_BATTLE_USER_INFO was = new WAS_GET_FRIENDLY_BATTLE_USER_INFO();
        was.reqData.battle_account_idx = BattleServerClient.Instance.battleStartInfo.vs_user_id;

        was.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
        {
            return WasDataResult.Success;
        };
        was.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            _CancelTimOutTimer();
            RadioStation.EnemyDataLoaded();
            WASServerReceiver.WASGetUserInfo();
            MafiaDebug.Debug.Log("[Friend]", "Req_WAS_GetUerInfo userData recv");
        };
        was.resWasDataErrorFn += (MasterData.WASObject_Error _error) => {
            _CancelMatch(NetErrorType.NONE);
        };
        was.resNetErrorFn += (WASPacketBase _packet) =>
        {
            _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
        };
        was.Send(true);
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL), 25.0f);
    }

    protected float joinStartTime;
    public void Res_WAS_GetUerInfo()
    {
        joinStartTime = Time.realtimeSinceStartup;
        Invoke("_Join", 3.0f);
    }
    private void _Join()
    {
        if (Time.realtimeSinceStartup - joinStartTime >= 5.0f)
        {
            _CancelBattle(NetErrorType.BS_JOIN_TIMEOUT);
            return;
        }
        RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
        Req_BS_Join();
    }

    /// <summary> S2C_JOIN    </summary>
    public virtual void Req_BS_Join()
    {
        MafiaDebug.Debug.Log("[Friend]", "Req_BS_Join");
        MafiaPacket.BattleOptionInfo optionInfo = new MafiaPacket.BattleOptionInfo();
        optionInfo.map_id = (int)_battleSceneManager.info.mapID;
        optionInfo.game_mode = MafiaPacket.GameMode.PVP_FRIEND;

        BattleServerClient.Instance.sendPacketHandler.SendJoin(optionInfo);
    }

    protected override cPlayerInfo _GetUserPlayerInfo()
    {
        return BattleDataConvertor.TocPlayerInfo(LocalUserDataContainer.Instance.TempBattleUserData);
    }


    public bool Res_BS_StartLoad(
#if cyletix_mac
        Nettention_Proud.HostID remote,
        Nettention_Proud.
#else
        Nettention.Proud.HostID remote,
        Nettention.Proud.
#endif
        RmiContext rmiContext,
        int userPlayerID,
        ulong RoomHost_UserID,
        MafiaPacket.LoadingInfo loading_info,
        MafiaPacket.PlayerSpawnInfos spawninfo,
        MafiaPacket.WaveInfo waveinfo
    )
    {
        MafiaDebug.Debug.Log("[Friend]", "Res_BS_StartLoad");
        NetworkRsvDataHolder.Instance.battleUserPlayerId = userPlayerID;
        NetworkRsvDataHolder.Instance.battleHostUserId = RoomHost_UserID;
        NetworkRsvDataHolder.Instance.spawnInfos_New = spawninfo;
        NetworkRsvDataHolder.Instance.waveInfos_New = waveinfo;
        OwnerManager.loadingInfo = loading_info;
        _SetMapInfo();
        _PreparePlayers();
        _StartLoading();
        _StartLoadingPlayerInfo(spawninfo);
        return true;
    }

    public override void Req_BS_Ready()
    {
        if (NetworkRsvDataHolder.Instance.battleEndInfo != null)
        {
            BattleEnd(NetworkRsvDataHolder.Instance.battleEndInfo);
            return;
        }
        base.Req_BS_Ready();
        BattleServerClient.Instance.sendPacketHandler.SendReady();
    }

    public bool Res_BS_StartBattle(
#if cyletix_mac
        Nettention_Proud.HostID remote, Nettention_Proud.
#else
        Nettention.Proud.HostID remote, Nettention.Proud.
#endif	
		RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info,
        MafiaPacket.BattleStartParam battle_start_param
    )
    {
        CEO.Instance.BattleStart();
        return true;
    }

    public bool Res_BS_BattleEnd(
#if cyletix_mac
			Nettention_Proud.HostID remote, 
            Nettention_Proud.
#else
        Nettention.Proud.HostID remote,
        Nettention.Proud.
#endif
        RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info
    )
    {
        NetworkRsvDataHolder.Instance.battleEndInfo = battle_end_info;
        MafiaDebug.Debug.Log("[Loading]", " Res_BS_BattleEnd Close");
        switch (OwnerManager.battleState)
        {
            case MAFIA.BattleState.LoadEnd:
                RadioStation.DuelLoadEnd();
                return true;
            case MAFIA.BattleState.ReadyToGo:
                return BattleEnd(NetworkRsvDataHolder.Instance.battleEndInfo);
            case MAFIA.BattleState.Duel:
                return BattleEnd(battle_end_info);
        }
        return true;
    }

    #endregion // BS
}
