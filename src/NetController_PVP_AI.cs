/*
 * Drives a PVP match against an AI bot from the loading scene, chaining servers in a fixed order:
 * a WAS duel request, matching-server connect and attach, a WAS fetch of the bot's data, a
 * matching request, then battle-server connect, AI join, loading setup and ready. Each response
 * handler, wired in OnEnable and removed in OnDisable, sends the next request and calls
 * _ResetTimeOutTimer with a callback that cancels the match with an error type naming the step
 * that stalled. Connect failures and WAS errors cancel the match through _CancelMatch. Battle
 * start and end messages are passed on to CEO and the base BattleEnd.
 */
using UnityEngine;
using BT2C;
using Nettention.Proud;
using MafiaPacket;
using MAFIA;
using MasterData;
using Singleton;

/**
* 로딩씬에서 수행하는 일
* 1. 서버들에 연결한다.
* 2. 서버들로 부터 받은 정보를 통해 로딩씬을 세팅한다.(캐릭터, 스테이지, 유저정보)
* 3. 서버로 접속정보를 보내 배틀 준비가 되었음을 알린다.
* 3. 게임 시작신호를 받으면 인트로를 플레이해준다.
* ==============================================================================
* 사용 씬 - 로딩씬
* 서버 요청 - 매칭서버
* 서버 응답 - 매칭서버, 배틀서버
*/

public class NetController_PVP_AI : NetControllerBase
{
    static WASPacketBase.ReadWasCustomData wasCustomDataFn;
    static System.Action<WASObject_Error> wasDataError;
    static System.Action<WASPacketBase> NetErrorFn;
    static System.Action NetTimeoutFn;

    public NetController_PVP_AI() : base()
    {
    }

    /// <summary>
    /// Subscriptions here must be matched one for one in OnDisable; otherwise, after a disable and
    /// re-enable, handlers would stay attached and run twice per message.
    /// </summary>
    void OnEnable()
    {
        //-----------------------
        // wasserver
        //-----------------------
        WASServerReceiver.RcvWASMatchReply +=  Res_WAS_Match_Reply;
        // The success callback in Req_WAS_GetUerInfo calls WASServerReceiver.WASGetAIBotInfo, and
        // this subscription routes that into Res_WAS_GetUerInfo, the step that sends the matching
        // request.
        WASServerReceiver.RcvWASGetAIBotInfo += Res_WAS_GetUerInfo;
        //-----------------------
        // matchingserver
        //-----------------------
        MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply +=  Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply +=  Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;
        //-----------------------------------
        // battleserver
        //-----------------------------------
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
        //----------------------
        // server To Client Stub
        //----------------------
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_BattleStart;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable, in the same grouping.
    /// </summary>
    void OnDisable()
    {
        //-----------------------
        // wasserver
        //-----------------------
        WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetAIBotInfo -= Res_WAS_GetUerInfo;
        //-----------------------
        // matchingserver
        //-----------------------
        MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;
        //-----------------------------------
        // battleserver
        //-----------------------------------
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;

        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_BattleStart;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
    }
    //--------------------------------------------------------------------------------------------------------------------------------
    // 필요 응답 처리
    //--------------------------------------------------------------------------------------------------------------------------------
    public override void Req_Was_EndMatch()
    {
        MafiaAnswer.LogBattleFlow("END PVP");
        Player an_player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        WAS_END_PVP_AI packet = new WAS_END_PVP_AI();
        // The AI room id comes from battleStartInfo.room_id, which Res_MS_Match stores once a
        // match completes, so this is only meaningful after that step.
        packet.reqData.ai_room_id = Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
        packet.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => Singleton<GameManager>.Instance.WasCustomGameResultFn(_reader, _str);
        packet.resWasDataErrorFn += (WASObject_Error _error)=>Singleton<GameManager>.Instance.WasErrorGameResultFn(_error);
        // Uses = rather than +=, so it replaces any net-error handler already on the packet; the
        // popup's OK action sends the player back to the lobby.
        packet.resNetErrorFn = (WASPacketBase _packet) => PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), 
             () => Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby));
        packet.Send(true);
    }
    //----------------------------------------------------------------
    // WASSERVER
    //    1. 매칭 요청
    //    1. 매칭 응답 - 매칭서버 연결
    //    2. 매칭 취소 요청
    //    2. 매칭 취소 응답
    //    3. 상대의 정보 요청
    //    3. 상대의 정보 응답 - 매칭 Request 전송
    //----------------------------------------------------------------
    //------------------------------------
    // 매칭서버 접속 요청
    //------------------------------------
    public override void Req_WAS_Match()
    {
        // First step of the chain; if Res_WAS_Match_Reply does not arrive within 25 seconds, the
        // match is cancelled as WAS_MATCH_FAIL.
        Singleton<CEO>.Instance.ReqDuel(false);
        _ResetTimeOutTimer(() => { _CancelMatch(NetErrorType.WAS_MATCH_FAIL); }, 25f);
    }
    // WAS 매칭응답 수신
    public void Res_WAS_Match_Reply()
    {
        //----- 매칭서버 연결
        Singleton<MatchingServerClient>.Instance.Connect((int _error) =>
        {
            // The timeout is cleared before cancelling, so a failed connect cannot also trigger
            // the pending timeout's cancel.
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.MS_CONNECT_FAIL);
        });
        // Connect success arrives as Res_MS_Connect through RcvJoinServerComplete; this 10-second
        // timer covers the wait.
        _ResetTimeOutTimer(() => { _CancelMatch(NetErrorType.MS_CONNECT_TIMEOUT); }, 10f);
    }
    // MS 매칭서버 Connect
    public void Res_MS_Connect()
    {
        Singleton<MatchingServerClient>.Instance.Req_Attach();
       // Replaces the connect timeout with a 10-second wait for the attach reply.
       _ResetTimeOutTimer(() => { _CancelMatch(NetErrorType.MS_ENTER_FAIL); }, 10f);
    }
    // MS 매칭서버 Attach
    public bool Res_MS_Attach_Reply()
    {
        //-----상대정보 요청
        Req_WAS_GetUerInfo();
        // The attach timer is not cleared here; Req_WAS_GetUerInfo, called just above, resets the
        // timer with its own 25-second limit.
        return true;
    }

    //------------------------------------
    // 상대 정보 요청
    //------------------------------------
    public override void Req_WAS_GetUerInfo()
    {
        // Fetches the AI bot's data, which Res_MS_Match later reads from EnemyUserData and
        // _StartLoadingPlayerInfo uses for the opponent card.
        WAS_GET_AI_BOT_INFO packet = new WAS_GET_AI_BOT_INFO();
        packet.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // Clears the timeout, signals that enemy data is loaded, then fires the receiver event
            // that leads on to the matching request.
            _CancelTimOutTimer();
            RadioStation.EnemyDataLoaded();
            WASServerReceiver.WASGetAIBotInfo();
        };
        // A data error cancels with NONE, while a network failure or timeout cancels with
        // WAS_LOAD_OPPONENT_FAIL.
        packet.resWasDataErrorFn += (WASObject_Error _error) => _CancelMatch(NetErrorType.NONE);
        packet.resNetErrorFn = (WASPacketBase _packet) => _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
        packet.Send(true);
        _ResetTimeOutTimer(() => { _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL); }, 25f);
    }
    /// <summary>
    /// Runs only after the bot's data has been received, so the matching request is never sent
    /// without opponent data.
    /// </summary>
    public void Res_WAS_GetUerInfo()
    {
        //---- 상대 정보가 다신 확인되면 ms send request
        Req_MS_Match();
    }
    //----------------------------------------
    // MS 매칭요청
    //----------------------------------------
    public override void Req_MS_Match()
    {
        Singleton<MatchingServerClient>.Instance.Req_Match();
        // Res_MS_Match_Register clears this timer; each repeat request from Res_MS_Match starts it
        // again.
        _ResetTimeOutTimer(() => { _CancelMatch(NetErrorType.MS_REGISTER_FAIL); }, 10f);
    }
    //------------------------------------------
    // MS 매칭 응답 - 배틀서버로 접속
    //------------------------------------------
    //취소는 우리가 하는 것이 아니라 서버로 부터 온다
    public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
    {
        // After registration no timeout runs while waiting for the match result in Res_MS_Match.
        _CancelTimOutTimer();
        return true;
    }
    // MS 매칭 결과 수신
    public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
    {
        // 결과가 다시 매칭처리중이면 다시 매칭요청한다.
        if (NET_CONST.MATCH_SERVER_MATCH_COMPLETE != code)
        {
            // Any code other than MATCH_SERVER_MATCH_COMPLETE re-sends the matching request, which
            // restarts the 10-second registration timeout; this repeats until a complete result or
            // a cancel.
            Req_MS_Match();
            return true;
        }
        RadioStation.MatchReply();
        Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
        // room_id is kept for Req_Was_EndMatch, which sends it as ai_room_id when the battle ends.
        Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;

        Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
        Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
        Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;

        //NetworkOwner는 서버주소가 바뀌었지만, 여기서 직접 따로 또 받는다.
        Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = Singleton<EnemyUserData>.Instance.account_idx;

        // The matching connection is closed before the battle-server connect starts, so only one
        // of the two servers stays connected.
        Singleton<MatchingServerClient>.Instance.Disconnect();
        //-----------------------------------
        // BattleServer 접속요청
        //-----------------------------------
        Req_BS_Connect();
        return true;
    }
    //----------------------------
    // BattleServer 연결요청
    //----------------------------
    public void Req_BS_Connect()
    {
        // No timeout is started for the battle-server connect; only the error callback cancels the
        // match, after clearing any pending timer.
        Singleton<BattleServerClient>.Instance.Connect((int _error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.BS_CONNECT_FAIL);
        });
    }
    // BS 배틀서버 Connect
    public void Res_BS_Connect()
    {
        // On join, the step change is announced before the AI join request is sent.
        RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
        Req_BS_AIJoin();
    }
    //----------------------------
    // BS에 AI Join 요청
    //----------------------------
    public virtual void Req_BS_AIJoin()
    {
        // Tells the battle server to start a PVP_AI game, then notifies WAS that the battle has
        // started, with no response callbacks attached to that packet.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendAIJoin(GameMode.PVP_AI);

        WAS_START_PVP packet = new WAS_START_PVP();
        packet.reqData.ai_battle = 2;
        packet.Send(true);
    }
    //-----------------------------------------------
    // START_LOADING 받은 후 유저 정보 세팅 및 준비완료 제출
    //-----------------------------------------------
    // 로딩씬에서 서버들로 부터 정보 수신이 완료되는 시점
    public bool Res_BS_StartLoad(HostID remote, RmiContext rmiContext, System.Int32 userPlayerID, System.UInt64 RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo)
    {
        //------------------------------------------------------
        // 인게임에서 사용하는 전역변수들을 서버로 부터 온값대로 세팅한다.
        //------------------------------------------------------
        Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
        // These holder values are set before the map and player setup below, since they are the
        // server-side values the in-game code works from.
        Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;
        Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
        Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;
        // loading_info is kept as OwnerManager.loadingInfo; the branch below then sets its map id
        // either from the test override or from the server's value.
        OwnerManager.loadingInfo = loading_info;
        //---------------------------------------------------------------------
        // Map을 로딩한다.
        if (Singleton<NorveTorSkillTest>.Instance.useCustomMapId)
            OwnerManager.loadingInfo.battle_map_id = Singleton<NorveTorSkillTest>.Instance.customMapId;
        else OwnerManager.loadingInfo.battle_map_id = loading_info.battle_map_id;

        // Called only after battle_map_id is final, so a custom test map id is already in place.
        _SetMapInfo();
        //---------------------------------------------------------------------
        // 플레이어 데이터 세팅
        _PreparePlayers();
        //---------------------------------------------------------------------
        //로딩씬 비동기 로딩 시작
        _StartLoading();

        // Fills the loading-screen player list from the same spawn info stored above.
        _StartLoadingPlayerInfo(spawninfo);
        return true;
    }

    // 로딩 준비 완료- 설정들 까지 완벽히 대기후 LoadingEnd 요청
    public override void Req_BS_Ready()
    {
        // The base ready logic runs first, then the AI-specific ready packet is sent.
        base.Req_BS_Ready();
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendAIReady();
    }


    //-------------------------------------------------------
    // BattleServer로 부터 받은 BattleStart, BattleEnd처리
    //-------------------------------------------------------
    public bool Res_BS_BattleStart(HostID remote, RmiContext rmiContext,BattleStartInfo battle_start_info , BattleStartParam battle_start_param)
    {
        // The battle start info and params are not read here; CEO is told the battle has begun.
        Singleton<CEO>.Instance.BattleStart();
        return true;
    }

    public bool Res_BS_BattleEnd(HostID remote, RmiContext rmiContext, BattleEndInfo battle_end_info)
    {
        // Delegates to the shared BattleEnd and returns its result as the stub's handled flag.
        return BattleEnd(battle_end_info);
    }

    protected override void _StartLoadingPlayerInfo(PlayerSpawnInfos spawninfo)
    {
        LoadingPlayerInfo info = new LoadingPlayerInfo();
        // Only a User spawn whose spawn_id equals the local account index produces cards; if none
        // match, the list stays empty, and if several match, each adds another pair.
        for (int i = 0, icount = spawninfo.spawns_.Count; i < icount; ++i)
        {
            if (MafiaPacket.SpawnTypeEnum.User == spawninfo.spawns_[i].spawn_type && spawninfo.spawns_[i].spawn_id == Singleton<LocalUserData>.Instance.account_idx)
            {
                // The local user's card and the bot's opponent card both take that spawn's
                // player_id; the final flag is false for the team member and true for the
                // opponent.
                info.AddTeamMember(new LoadingPlayerCellData(
                    spawninfo.spawns_[i].unit_id_info.player_id,
                    Singleton<LocalUserData>.Instance.character_master_id,
                    Singleton<LocalUserData>.Instance.family == null ? string.Empty : Singleton<LocalUserData>.Instance.family.family_name,
                    Singleton<LocalUserData>.Instance.user_nickname,
                    false));

                info.AddOpponentMember(new LoadingPlayerCellData(
                    spawninfo.spawns_[i].unit_id_info.player_id,
                    Singleton<EnemyUserData>.Instance.character_master_id,
                    Singleton<EnemyUserData>.Instance.family == null ? string.Empty : Singleton<EnemyUserData>.Instance.family.family_name,
                    Singleton<EnemyUserData>.Instance.user_nickname,
                    true));
            }
        }
        // Published for the loading scene, replacing any list held from an earlier load.
        Singleton<NetworkRsvDataHolder>.Instance.loading_playerInfo = info;
    }
}
