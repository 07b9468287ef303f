/*
 * Drives a PVP co-op match as a chain of network callbacks: a WAS match request, a matching server
 * connect, attach and registration, a match result that hands off to a battle server, an opponent
 * lookup on WAS, then join, loading and start. Each request step passes a cancel action with a
 * step-specific error and a limit in seconds to _ResetTimeOutTimer, and the following reply either
 * calls _CancelTimOutTimer or arms the next step's timer. The match result is stored on the
 * BattleServerClient singleton's battleStartInfo, and later steps read the opponent id and room id
 * from it. At load time both players are set up as friendly users, and the host is picked by
 * comparing player ids.
 */
using UnityEngine;
using LitJson;

using Nettention.Proud;
using MafiaPacket;
using MafiaDebug;
using Singleton;
using Object = UnityEngine.Object;
using System;


public class NetController_PVP_CoOp : NetControllerBase
{


    #region GameManager Call Function

    /// <summary>
    /// Subscribes every reply handler of the flow. The events are static or live on singletons, so
    /// they keep this object's delegates until OnDisable removes them, and replies only advance the
    /// flow while the component is enabled.
    /// </summary>
    void OnEnable()
    {
        // WAS Server Receiver
        WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate += Res_WAS_GetUerInfo;

        // Matching Server Receiver
        MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;


        // Battle Server Receiver
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_BattleStart;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
    }

    /// <summary>
    /// Must remove exactly the handlers added in OnEnable; a handler left here would keep firing on
    /// a disabled or destroyed controller.
    /// </summary>
    void OnDisable()
    {
        // WAS Server Receiver
        WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
        WASServerReceiver.RcvWASGetUserInfoDelegate -= Res_WAS_GetUerInfo;

        // Matching Server Receiver
        MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;


        // Battle Server Receiver
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_BattleStart;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
    }



    #endregion


    #region NetGameController Inherit Function

    /// <summary>
    /// Reports the end of a PVP battle to WAS for the room id that Res_MS_Match stored, routing the
    /// result and data errors to GameManager.
    /// </summary>
    public override void Req_Was_EndMatch()
    {
        MafiaAnswer.LogBattleFlow("END PVP");
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();



        WAS_END_PVP was_end_pvp = new WAS_END_PVP();
        was_end_pvp.reqData.room_id = Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
        was_end_pvp.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => Singleton<GameManager>.Instance.WasCustomGameResultFn(_reader, _str);
        was_end_pvp.resWasDataErrorFn += (_error) => Singleton<GameManager>.Instance.WasErrorGameResultFn(_error);
        // Assigned rather than added, so it replaces any network error handler the packet already
        // had; the popup's OK action sends the player back to the lobby.
        was_end_pvp.resNetErrorFn = (_packet) =>
        {
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData),
                () => {
                    Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
                });
        };
        was_end_pvp.Send();
    }
    



    /// <summary>
    /// First step of matchmaking; if nothing advances the flow within 25 seconds, the match is
    /// cancelled with the default error.
    /// </summary>
    public override void Req_WAS_Match()
    {
        Singleton<CEO>.Instance.ReqDuel();

        _ResetTimeOutTimer(() => _CancelMatch(), 25f); //WAS연결 확인
    }

    /// <summary>
    /// Runs when WAS answers the match request and starts the matching server connection under a
    /// 10-second limit.
    /// </summary>
    public void Res_WAS_Match_Reply()
    {
        // The int callback given to Connect stops the pending timer and cancels with
        // MS_CONNECT_FAIL.
        Singleton<MatchingServerClient>.Instance.Connect( (int _error) => { _CancelTimOutTimer(); _CancelMatch(NetErrorType.MS_CONNECT_FAIL); } );

        _ResetTimeOutTimer(() =>  _CancelMatch(NetErrorType.MS_CONNECT_TIMEOUT), 10f); //MS연결 확인
    }

    public void Res_MS_Connect()
    {
        Singleton<MatchingServerClient>.Instance.Req_Attach();

        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_ENTER_FAIL), 10f); // MS입장 확인
    }

    /// <summary>
    /// Attach succeeded, so the attach timer is stopped and registration starts at once with its
    /// own timer.
    /// </summary>
    public bool Res_MS_Attach_Reply()
    {
        _CancelTimOutTimer();

        Req_MS_Match();
        
        return true;
    }

    /// <summary>
    /// Also called on a newly opened battle's controller by Req_AI_Match. It clears openPVPAI and
    /// gives registration 10 seconds.
    /// </summary>
    public override void Req_MS_Match()
    {
        Singleton<MatchingServerClient>.Instance.Req_Match();
        openPVPAI = false;
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_REGISTER_FAIL), 10f);//매치 등록 확인
    }
    
    
    
    /// <summary>
    /// Registration only stops the timer; no timeout is armed while waiting for the actual match
    /// result.
    /// </summary>
    public override bool Res_MS_Match_Register( ulong sReq_Time, int average_time)
    {
        _CancelTimOutTimer();
        return true;
    }

    /// <summary>
    /// Either redirects to an AI battle or copies the match into the battle server client, drops
    /// the matching server connection and connects to the battle server. server_port is narrowed to
    /// ushort, so a value above 65535 would wrap.
    /// </summary>
    public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
    {
        // Returns before any battle state is written and without disconnecting from the matching
        // server.
        if (code == NET_CONST.MATCH_SERVER_REQUEST_AI)
        {
            Req_AI_Match();
            return true;
        }

        RadioStation.MatchReply();

        Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;
        Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
        Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
        Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
        // Disconnects only after all match fields have been copied, right before the battle server
        // connection starts.
        Singleton<MatchingServerClient>.Instance.Disconnect();


        Req_BS_Connect();


        return true;
    }

    /// <summary>
    /// Opens a PVP_AI battle and sends the new match request through that battle's own net
    /// controller, so registration restarts there rather than on this instance.
    /// </summary>
    protected virtual void Req_AI_Match()
    {
        Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVP_AI, null);
        Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.GetNetController().Req_MS_Match();
    }


    /// <summary>
    /// Same pattern as the matching server connect, with battle server error codes and a 10-second
    /// limit.
    /// </summary>
    public void Req_BS_Connect()
    {
        Singleton<BattleServerClient>.Instance.Connect((int _error) => { _CancelTimOutTimer(); _CancelMatch(NetErrorType.BS_CONNECT_FAIL); });

        _ResetTimeOutTimer(()=>_CancelMatch(NetErrorType.BS_CONNECT_TIMEOUT), 10f);//BS서버 연결 확인
    }



    /// <summary>
    /// The connect timer is not cancelled here; Req_WAS_GetUerInfo arms a new 25-second one through
    /// _ResetTimeOutTimer.
    /// </summary>
    public void Res_BS_Connect()
    {
        Req_WAS_GetUerInfo();
    }



    public override void Req_WAS_GetUerInfo()
    {
        RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);
        
        WAS_GET_BATTLE_USER_INFO was_GET_BATTLE_USER_INFO = new WAS_GET_BATTLE_USER_INFO();
        // Looks up the opponent by the vs_user_id taken from the match result.
        was_GET_BATTLE_USER_INFO.reqData.battle_account_idx = Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;
        // On success the timer is stopped before the enemy-data notice and the hand-off to
        // WASServerReceiver.WASGetUserInfo.
        was_GET_BATTLE_USER_INFO.resWasDataSuccessFn += (_packet) =>
        {
            _CancelTimOutTimer();
            RadioStation.EnemyDataLoaded();
            WASServerReceiver.WASGetUserInfo();

        };
        // A WAS data error cancels with the default error, while a network failure reports
        // WAS_LOAD_OPPONENT_FAIL.
        was_GET_BATTLE_USER_INFO.resWasDataErrorFn += (error) => { _CancelMatch(); };
        was_GET_BATTLE_USER_INFO.resNetErrorFn = (_packet) => { _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL); };
        was_GET_BATTLE_USER_INFO.Send();

        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL), 25f); //WAS연결 확인
    }

    /// <summary>
    /// Subscribed to RcvWASGetUserInfoDelegate; marks the join step and joins the battle server.
    /// </summary>
    public void Res_WAS_GetUerInfo()
    {
        RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
        Req_BS_Join();
    }

    /// <summary>
    /// Joins with map 0 in PVP mode and tells WAS the PVP started, sending 2 for an AI battle and 1
    /// otherwise. No timeout is armed for the join.
    /// </summary>
    public virtual void Req_BS_Join()
    {
        BattleOptionInfo battleOptionInfo = new BattleOptionInfo();
        battleOptionInfo.map_id = 0;
        battleOptionInfo.game_mode = GameMode.PVP;
        
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendJoin(battleOptionInfo);

        WAS_START_PVP was_start_pvp = new WAS_START_PVP();
        was_start_pvp.reqData.ai_battle = Singleton<MatchingServerClient>.Instance.ai_battle ? 2 : 1;
        was_start_pvp.Send();
    }
    
    /// <summary>
    /// Runs the base ready logic before sending the ready packet.
    /// </summary>
    public override void Req_BS_Ready()
    {
        base.Req_BS_Ready();
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendReady();
    }


    /// <summary>
    /// Cleared in Req_MS_Match; protected so subclasses can read or set it.
    /// </summary>
    protected bool openPVPAI = false;
    protected bool recvedGameEnd = false;

    /// <summary>
    /// Sets recvedGameEnd before BattleEnd runs, so anything reached from BattleEnd already sees
    /// the end as received.
    /// </summary>
    public bool Res_BS_BattleEnd( HostID remote, RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info)
    {
		recvedGameEnd = true;
        MafiaDebug.Debug.Log("[Loading]", " Res_BS_BattleEnd Close");
         return BattleEnd(battle_end_info);
    }


    /// <summary>
    /// Rebuilds the two player records from local and enemy user data, assigns ids from user spawns
    /// in wave_info, queues them on BattlePlayerLoader, then decides the host.
    /// </summary>
    void _SetPlayerInfos()
    {
        //플레이어 리스트 초기화
        Singleton<BattlePlayerInfoHolder>.Instance.ResetData();
        
        // Provisional host flags; they are always overwritten at the end of this method.
        Singleton<LocalUserData>.Instance.localHost = true;
        Singleton<EnemyUserData>.Instance.localHost = false;
       
        cPlayerInfo cPlayerInfo_LOCAL = BattleDataConvertor.TocPlayerInfo(Singleton<LocalUserData>.Instance);
        cPlayerInfo cPlayerInfo_REMOTE = BattleDataConvertor.TocPlayerInfo(Singleton<EnemyUserData>.Instance);
        
        cPlayerInfo_LOCAL.playerData.localUser = true;
        cPlayerInfo_REMOTE.playerData.localUser = false;
       
        // Both sides are FRIENDLY, so the two users fight on the same team.
        cPlayerInfo_LOCAL.playerData.team = MAFIA.BATTLE_TEAM.FRIENDLY;
        cPlayerInfo_REMOTE.playerData.team = MAFIA.BATTLE_TEAM.FRIENDLY;
       
        cPlayerInfo_LOCAL.playerData.userType = MAFIA.BATTLE_USER_TYPE.USER;
        cPlayerInfo_REMOTE.playerData.userType = MAFIA.BATTLE_USER_TYPE.USER;
       
        cPlayerInfo_LOCAL.playerData.spawnType = MafiaPacket.SpawnTypeEnum.User;
        cPlayerInfo_REMOTE.playerData.spawnType = MafiaPacket.SpawnTypeEnum.User;
       
        //입력 커맨드 입력을 받을지 결정
        cPlayerInfo_LOCAL.playerData.controlledTarget = true;
        cPlayerInfo_REMOTE.playerData.controlledTarget = false;
       
        // With no wave_info or spawns, no player is queued and both ids stay as TocPlayerInfo left
        // them.
        if (Singleton<NetworkRsvDataHolder>.Instance.wave_info != null && Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns != null)
        {
            // Spawns are sorted with Util.SortUserPlayer before the walk, so the processing order
            // follows that comparison.
            Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns.Sort((s1, s2) => Util.SortUserPlayer(s1, s2));
            for (int i = 0; i < Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns.Count; i++)
            {
                if (Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info.spawn_type == MafiaPacket.SpawnTypeEnum.User
                 || Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info.spawn_type == MafiaPacket.SpawnTypeEnum.User_dressup)
                {
                    cPlayerInfo cPlayerInfo;
                    // Only a spawn_id equal to the local account_idx maps to the local record;
                    // every other user spawn writes into the remote record, so the last such spawn
                    // wins.
                    if (Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info.spawn_id == Singleton<LocalUserData>.Instance.account_idx)
                    {
                        cPlayerInfo = cPlayerInfo_LOCAL;
                    }
                    else
                    {
                        cPlayerInfo = cPlayerInfo_REMOTE;
                    }
                    
                    // spawn_id is narrowed to int here, and that int is also the id used for the
                    // host comparison below.
                    cPlayerInfo.playerData.player_id = (int)Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info.spawn_id;
                    SpawnInfoId spawnInfoId;
                    spawnInfoId.spawn_id = cPlayerInfo.playerData.player_id;
                    spawnInfoId.spawn_type = Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info.spawn_type;
                    
                    UnitIDInfo unitIDInfo = BattleDataConvertor.ToUnitIDInfo(Singleton<NetworkRsvDataHolder>.Instance.wave_info.spawns[i].spawned_context_info);

                    BattleDataConvertor.MappingcPlayerInfo(ref cPlayerInfo, unitIDInfo);
                    
                    // Each user spawn is queued for loading with its spawn id, player record and
                    // unit ids.
                    Singleton<BattlePlayerLoader>.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(spawnInfoId, cPlayerInfo, false, null, unitIDInfo));
                   
                    // Only the local user's unit ids are kept in BattlePlayerInfoHolder.
                    if (cPlayerInfo == cPlayerInfo_LOCAL)
                    {
                        Singleton<BattlePlayerInfoHolder>.Instance.localUserIds = unitIDInfo;
                    }
                }
            }
        }
       
       
        // 플레이어 ID가 높으면 자신이 호스트이다.
        if (cPlayerInfo_LOCAL.playerData.player_id > cPlayerInfo_REMOTE.playerData.player_id)
        {
            Singleton<LocalUserData>.Instance.localHost = true;
            Singleton<EnemyUserData>.Instance.localHost = false;
        }
        else
        {
            // Also taken when both ids are equal, so a tie makes the remote side host; for
            // example, local 1040 and remote 1052 lands here too.
            Singleton<LocalUserData>.Instance.localHost = false;
            Singleton<EnemyUserData>.Instance.localHost = true;
        }

        
        
    }

    /// <summary>
    /// Stores the server's loading data in NetworkRsvDataHolder and OwnerManager, then runs map
    /// setup, player setup, preload and loading in that order. Player setup must come before
    /// _StartLoading, because it is what queues the players on BattlePlayerLoader.
    /// </summary>
    public bool Res_BS_StartLoad( HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo)
    {
        Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
        Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;
        Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
        Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;
        OwnerManager.loadingInfo = loading_info;

        _SetMapInfo();
        _SetPlayerInfos();
       
        // The map id from the loading info is cast to uint for preloading.
        _AddPreLoadPlayer((uint)loading_info.battle_map_id);
       
        _StartLoading();
        

        return true;
    }
    /// <summary>
    /// Tells CEO the battle started and, if the current scenario step has a dialogue, pauses the
    /// game behind it. The packet arguments are not read here.
    /// </summary>
    public bool Res_BS_BattleStart( HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
    {
        //CEO 전송
        Singleton<CEO>.Instance.BattleStart();

        if(MasterDataExtension.IsContainDialogue(Singleton<ScenarioManager>.Instance.PlayStep) == true)
        {
            // Time scale 0 freezes the battle while the dialogue is open; the popup's close
            // callback restores it through ResetTimeScale.
            Singleton<TimeManager>.Instance.SetTimeScale(0f);

            StoryDialogueNode storyDialogueNode = Singleton<CSVManager>.Instance.storyDialogueTable.GetDialogueNode(Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID);
            // A missing node is only logged, and the popup is still opened with the null node.
            if(storyDialogueNode == null) MafiaDebug.Debug.LogErrorFormat("Invalid Story Dialogue ID : {0}", Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID);
            PopupManager.Open<StoryDialoguePopup>(storyDialogueNode, null, popupbase => {
                Singleton<TimeManager>.Instance.ResetTimeScale();
            }, true);
        }

        return true;
    }
    #endregion
}
