/*
 * Drives the networking for a sponsor PvE battle as a chain of stages: a web API match request,
 * then matching server connect, attach and match, then battle server connect, a sponsor opponent
 * web request and the battle join. Most stages arm a timeout whose expiry cancels the match with
 * an error code for that stage. Req_WAS_Match must run first, because it caches the sponsor scene
 * manager that later requests read sponsor_idx and map_id from. After joining, the class handles
 * the battle server's loading, start and end messages and ends the match through the web API.
 */
using System;
using MafiaPacket;
using Singleton;
using Nettention.Proud;
using MAFIA;
using LitJson;
using MasterData;
using MafiaDebug;

public class NetController_PVE_Sponsor : NetController_PVE_Base
{
    /// <summary> 스폰서 매칭전도 PVEManager를 사용하지만 추가로 Sponsor 전용 데이터를 가지고 있다. </summary>
    private BattleSceneManager_PVE_Sponsor OwnerSponsorManager = null;

    #region NETWORK EVENT
    //! 통신 이벤트에 대한 처리
    void OnEnable()
    {
        // Every subscription here is paired with a removal in OnDisable, so handlers only fire
        // while the component is enabled.
        WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
        MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
        Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
        Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_BattleStart;
        Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd += Res_BS_PVEEnd;
		Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave += Res_BS_PVENewWave;
        Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;       
    }

    void OnDisable()
    {
        WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
        MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
        MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
        MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
        MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
        MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;
        Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
        // S2CStub is only null-checked on removal, so OnEnable assumes the battle client already
        // has its stub.
        if (Singleton<BattleServerClient>.Instance.S2CStub != null)
        {
            Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
            Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_BattleStart;
            Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd -= Res_BS_PVEEnd;
			Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave -= Res_BS_PVENewWave;
            Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;            
        }
    }
    #endregion

    #region NET_CLIENT
    /// <summary> 스폰서 보스전 종료 요청 </summary>
    public override void Req_Was_EndMatch()
    {
        Player userPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();

        WAS_END_SPONSOR sponsorEnd = new WAS_END_SPONSOR();

        // Only the sponsor index goes into the end request; the result is parsed by the
        // GameManager callbacks below.
        sponsorEnd.reqData.sponsor_idx = OwnerSponsorManager.sponsorInfo.sponsor_idx;
        
        sponsorEnd.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
        {
            return Singleton<GameManager>.Instance.WasCustomGameResultFn(_reader, _str);
        };

        sponsorEnd.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // Clears the temporary battle user data that _GetUserPlayerInfo builds the player
            // from, so that data is gone after a successful end.
            Singleton<LocalUserDataContainer>.Instance.ClearTempBattleUser();
        };
      
        sponsorEnd.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
        {
            Singleton<GameManager>.Instance.WasErrorGameResultFn(_error);
        };
      
        // Uses assignment rather than +=, so this replaces any earlier network error handler. When
        // the user confirms the popup, the game exits to the lobby.
        sponsorEnd.resNetErrorFn = (WASPacketBase _packet) =>
        {
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () => {
                Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
            });
        };

        sponsorEnd.Send(true);
    }

    #endregion

    #region MATCH_SERVER
    /// <summary> 매칭서버 매칭 요청 </summary>
    public override void Req_WAS_Match()
    {
        // Caches the sponsor manager before any later stage needs sponsorInfo.
        OwnerSponsorManager = OwnerManager as BattleSceneManager_PVE_Sponsor;

        battleType = BattleType.PVE_Sponsor;

        //매칭하는 이펙트 추가
        Singleton<CEO>.Instance.ReqDuel(false);

        // The first stage gets a 25 second limit; on expiry the match is cancelled with
        // WAS_MATCH_FAIL.
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetErrorType.WAS_MATCH_FAIL);
        }, 25f);
    }

    /// <summary> 매칭서버 매칭 요청 응답 </summary>
    public void Res_WAS_Match_Reply()
    {
        // The error callback stops the pending timer before cancelling, so a failed connect is not
        // reported a second time as a timeout.
        Singleton<MatchingServerClient>.Instance.Connect((_error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.MS_CONNECT_FAIL);
        });

        // Arms a 10 second connect timeout; Res_MS_Connect replaces it once the connection
        // completes.
        _ResetTimeOutTimer(() => {
            _CancelMatch(NetErrorType.MS_CONNECT_TIMEOUT);
        }, 10f);
    }

    /// <summary> 매칭서버 접속 응답 </summary>
    public void Res_MS_Connect()
    {
        // Attaches right after connecting, with its own 10 second timeout that cancels with
        // MS_ENTER_FAIL.
        Singleton<MatchingServerClient>.Instance.Req_Attach();
        _ResetTimeOutTimer(() => {
            _CancelMatch(NetErrorType.MS_ENTER_FAIL);
        }, 10f);
    }

    /// <summary> 매칭서버 토큰 검증 요청 응답 </summary>
    public bool Res_MS_Attach_Reply()
    {
        // Stops the attach timeout before registering for a match, which arms a fresh timer.
        _CancelTimOutTimer();
        Req_MS_Match();

        return true;
    }

    /// <summary> 매칭서버 매칭 진입 요청</summary>
    public override void Req_MS_Match()
    {
        Singleton<MatchingServerClient>.Instance.Req_Match();
        _ResetTimeOutTimer(() =>
        {
            _CancelMatch(NetErrorType.MS_REGISTER_FAIL);
        }, 10f);
    }

    /// <summary>
    /// Registration only stops the timer, so from here no timer in this class limits the wait for
    /// Res_MS_Match.
    /// </summary>
    public override bool Res_MS_Match_Register(ulong sReq_Time ,int average_time)
    {
		_CancelTimOutTimer();
		return true;
    }


    /// <summary> 매칭서버 매칭 완료 요청</summary>
    public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
    {
        // Any code other than match complete re-registers through Req_MS_Match, which also re-arms
        // the 10 second register timeout.
        if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
        {
            Req_MS_Match();
            return true;
        }

        RadioStation.MatchReply();

        // Stores the match result on the battle client singleton. Req_BS_Connect uses the server
        // address, and Req_BS_Ready later clears vs_user_id.
        Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
        Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;
        Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
        // The cast to ushort keeps only the low 16 bits, so a port above 65535 would wrap.
        Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
        Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
        // Leaves the matching server before opening the battle server connection.
        Singleton<MatchingServerClient>.Instance.Disconnect();
        Req_BS_Connect();
        return true;
    }
    #endregion

    #region BATTLE_SERVER
    /// <summary> 전투서버 API 접속 요청 </summary>
    public void Req_BS_Connect()
    {
        // Follows the same pattern as the matching server connect: a failure stops the timer and
        // cancels with BS_CONNECT_FAIL, and a 10 second timeout cancels with BS_CONNECT_TIMEOUT.
        Singleton<BattleServerClient>.Instance.Connect((_error) =>
        {
            _CancelTimOutTimer();
            _CancelMatch(NetErrorType.BS_CONNECT_FAIL);
        });

        _ResetTimeOutTimer(() => {
            _CancelMatch(NetErrorType.BS_CONNECT_TIMEOUT);
        }, 10f);
    }

    /// <summary> 스폰서 상대 데이터 얻어옴 </summary>
    public void Res_BS_Connect()
    {
        // On a battle server connection, fetches the sponsor opponent through the web API before
        // joining the battle.
        WAS_START_SPONSOR sponsorStart = new WAS_START_SPONSOR();

        sponsorStart.reqData.sponsor_idx = OwnerSponsorManager.sponsorInfo.sponsor_idx;

        sponsorStart.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // Only a successful reply stops the 25 second timer and moves on to the join.
            _CancelTimOutTimer();

            Req_BS_SponsorJoin();
        };

        sponsorStart.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
        {
            // A data error from the server cancels with NONE, while network failures and timeouts
            // use the opponent load failure code.
            _CancelMatch(NetErrorType.NONE);
        };

        sponsorStart.resNetErrorFn = (WASPacketBase _packet) =>
        {
            _CancelMatch(NetErrorType.WAS_LOAD_SPORSOR_OPPONENET_FAIL);
        };
        
        sponsorStart.Send(false);

        // The timeout is armed after Send, so it covers the wait for the reply.
        _ResetTimeOutTimer(() => {
            _CancelMatch(NetErrorType.WAS_LOAD_SPORSOR_OPPONENET_FAIL);
        }, 25f);
    }


    /// <summary> 전투서버 스폰서 PvE 입장 요청 </summary>
    public void Req_BS_SponsorJoin()
    {
        BattleStartInfo bss = new BattleStartInfo();
        bss.room_id = Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
        bss.user_id = Singleton<BattleServerClient>.Instance.battleStartInfo.user_id;
        bss.vs_user_id = Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;


        // The join carries only the game mode and the sponsor's map id.
        BattleOptionInfo boi = new BattleOptionInfo();
        boi.game_mode = GameMode.PVE_SPONSOR;
        boi.map_id = (int)OwnerSponsorManager.sponsorInfo.map_id;
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendJoin(boi);
    }

    /// <summary> 유저 플레이어(스폰서로 PVE 를 처리하는 모든 컨텐츠를 처리하기 위해 TempBattleUserData 에 정의된 정보를 이용하여 정보 생성. </summary>
    protected override cPlayerInfo _GetUserPlayerInfo()
    {
        Debug.Log("[MatchingServer]", "Sponsor _GetUserPlayerInfo Start");

        // Builds the player from TempBattleUserData rather than the regular user data.
        return BattleDataConvertor.TocPlayerInfo(Singleton<LocalUserDataContainer>.Instance.TempBattleUserData);
    }

    /// <summary> 로딩 시작 요청 </summary>
    public bool Res_BS_StartLoad(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo)
    {
        Debug.Log("[MatchingServer]", "Res_BS_StartLoad");

        // Keeps the server's loading data in NetworkRsvDataHolder for the loading steps that
        // follow.
        Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
        Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;

        Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
        Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;

        OwnerManager.loadingInfo = loading_info;

        Debug.Log("[MatchingServer]", "Res_BS_StartLoad _SetMapInfo");
        _SetMapInfo();

        Debug.Log("[MatchingServer]", "Res_BS_StartLoad _PreparePlayers");
        // An exception from _PreparePlayers is logged and swallowed, so _StartLoading still runs
        // with whatever was prepared.
        try{
            _PreparePlayers();
        }catch(Exception e){
            UnityEngine.Debug.LogError(e.ToString());
        }

        Debug.Log("[MatchingServer]", "Res_BS_StartLoad _StartLoading");
        _StartLoading();

        return true;
    }

    /// <summary> 전투서버 로딩 종료 요청 </summary>
    override public void Req_BS_Ready()
    {
        // The base ready handling runs first. The opponent id is zeroed before the PvE ready
        // packet is sent.
        base.Req_BS_Ready();

        //자신을 참조할수 있는 상대는 더이상 없다.
        Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = 0;
        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendPVEReady();
    }

    /// <summary> (WM404)서버의 전투시작신호를 처리한다. </summary>
    public bool Res_BS_BattleStart(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
    {
        Debug.Log("[MatchingServer]", "Res_BS_BattleStart");

        OwnerManager.battle_start_param = battle_start_param;
        Singleton<CEO>.Instance.BattleStart();

        // If the current scenario step has a dialogue, time is frozen at scale 0 while it shows.
        if (Singleton<ScenarioManager>.Instance.PlayStep.IsContainDialogue())
        {
            Singleton<TimeManager>.Instance.SetTimeScale(0f);

            StoryDialogueNode dialogueNode = Singleton<CSVManager>.Instance.storyDialogueTable.GetDialogueNode(Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID);
            // A missing node is only logged, and the popup is still opened with null.
            if (dialogueNode == null)
            {
                Debug.LogErrorFormat("Invalid Story Dialogue ID : {0}", Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID);
            }

            // Closing the popup restores the time scale, which unfreezes the battle.
            PopupManager.Open<StoryDialoguePopup>(dialogueNode, null, (PopupBase popupbase) =>
            {
                Singleton<TimeManager>.Instance.ResetTimeScale();
            }, true);
        }

        return true;
    }

    /// <summary> (WM460)서버의 게임종료를 요청 </summary>
    /// <param name="battle_end_info">게임 종료 및 보상 정보</param>
    /// <returns>처리 결과 코드 (proudnet 측 함수니까 왠만하면 수정하지 마셈!)</returns>
    public bool Res_BS_PVEEnd(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, BattleEndInfo battle_end_info)
    {
        Debug.Log("[MatchingServer]", "Res_BS_PVEEnd");

        // Returns BattleEnd's result as this handler's result.
        return BattleEnd(battle_end_info);
    }
    #endregion
}
