using System;
using UnityEngine;

public class NetController_PVP_Challenge : NetController_PVP_User
{
    private BattleSceneManager_PVP_Challenge _battleSceneManager;
    private MasterData.CostumeInfo[] _restoreCostumes;
    private MasterData.WASObject_CarSkin[] _restoreCarSkins;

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
        BattleServerClient.Instance.S2CStub.StartLoading += Res_BS_Join_StartLoad;
        BattleServerClient.Instance.S2CStub.BattleStart += Res_BS_BattleStart;
        BattleServerClient.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
        BattleServerClient.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;

        RadioStation.OnDuelLoadEnd += _CloseWaitForOpponent;
        RadioStation.OnDuelStart += _CloseWaitForOpponent;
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
        BattleServerClient.Instance.S2CStub.StartLoading -= Res_BS_Join_StartLoad;
        BattleServerClient.Instance.S2CStub.BattleStart -= Res_BS_BattleStart;
        BattleServerClient.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
        BattleServerClient.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;

        RadioStation.OnDuelLoadEnd -= _CloseWaitForOpponent;
        RadioStation.OnDuelStart -= _CloseWaitForOpponent;
    }

    #endregion // UnityMessage

    #region WAS

    public override void Req_Was_EndMatch()
    {
        MafiaAnswer.LogBattleFlow("END Challenge");

        if (null != _battleSceneManager)
        {
            WAS_END_CHALLENGE_BATTLE was = new WAS_END_CHALLENGE_BATTLE();
            was.reqData.challenge_idx = _battleSceneManager.info.challenge_idx;
            was.reqData.room_id = BattleServerClient.Instance.battleStartInfo.room_id;

            was.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {
                GameManager.Instance.recievedGameResult = true;

                if (NetworkRsvDataHolder.Instance.battleResult.IsWin)
                {
                    CEO.Instance.IsChallengeWin = true;
                }
                else
                {
                    CEO.Instance.IsChallengeLose = true;
                }

                LocalUserDataContainer.Instance.ClearTempBattleUser();
                LocalUserData.Instance.UpdateSelectedItems();
            };
            was.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
            {
                return WasCustomGameResultFn(_reader, _str);
            };
            was.resWasDataErrorFn += (MasterData.WASObject_Error _error) =>
            {
                GameManager.Instance.WasErrorGameResultFn(_error);
            };
            was.resNetErrorFn = (WASPacketBase _packet) =>
            {
                PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), delegate ()
                {
                    GameManager.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
                });
            };

            was.Send(false);
        }
    }

    #endregion // WAS

    #region ISSS

    public override void Res_MS_Connect()
    {
        _battleSceneManager = OwnerManager as BattleSceneManager_PVP_Challenge;
        MatchingServerClient.Instance.Req_ChallengeAttach((int)_battleSceneManager.info.challenge_master_id);
        _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_ENTER_FAIL), 10.0f);
    }

    public override void Req_MS_Match()
    {
        if (null != _battleSceneManager)
        {
            MatchingServerClient.Instance.Req_ChallnegMatch((int)_battleSceneManager.info.MatchQueueID, (int)_battleSceneManager.info.win);
            _ResetTimeOutTimer(() => _CancelMatch(NetErrorType.MS_REGISTER_FAIL), 10.0f);
        }
    }


    public override bool Res_MS_Match(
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
        if (code == NET_CONST.MATCH_SERVER_REQUEST_AI)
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

        _matchedTime = sMatch_Time;
        Req_BS_Connect();
        return true;
    }

    #endregion // MS

    #region BS

    public override void Req_WAS_GetUerInfo()
    {
        RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);

        WAS_GET_CHALLENGE_BATTLE_USER_INFO was = new WAS_GET_CHALLENGE_BATTLE_USER_INFO();
        was.reqData.battle_account_idx = BattleServerClient.Instance.battleStartInfo.vs_user_id;

        was.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            _CancelTimOutTimer();
            RadioStation.EnemyDataLoaded();
            WASServerReceiver.WASGetUserInfo();
        };
        was.resWasDataErrorFn += (MasterData.WASObject_Error _error) => {
            _CancelBattle(NetErrorType.NONE);
        };
        was.resNetErrorFn = (WASPacketBase _packet) =>
        {
            _CancelBattle(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
        };
        was.Send(true);
        _ResetTimeOutTimer(() => _CancelBattle(NetErrorType.WAS_LOAD_OPPONENT_FAIL), 25.0f);
    }
    /// <summary> S2C_JOIN    </summary>
    public override void Req_BS_Join()
    {
        if (null != _battleSceneManager)
        {
            MafiaPacket.BattleOptionInfo optionInfo = new MafiaPacket.BattleOptionInfo();
            optionInfo.map_id = (int)_battleSceneManager.info.MapPathGroupID;
            optionInfo.game_mode = MafiaPacket.GameMode.PVP_CHALLENGE;

            BattleServerClient.Instance.sendPacketHandler.SendJoin(optionInfo);
        }
        PopupManager.Open<WaitForOpponentPopup>(3.0f);
    }

    protected override cPlayerInfo _GetUserPlayerInfo()
    {
        return BattleDataConvertor.TocPlayerInfo(LocalUserDataContainer.Instance.TempBattleUserData);
    }


    public override bool Res_BS_Join_StartLoad(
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
        if (null != _battleSceneManager)
        {
            UInt32 challenge_idx = _battleSceneManager.info.challenge_idx;
            LocalUserDataContainer.Instance.InitChallengeBattleUser(LocalUserData.Instance, challenge_idx);
        }

        return base.Res_BS_Join_StartLoad(remote, rmiContext, userPlayerID, RoomHost_UserID, loading_info, spawninfo, waveinfo);
    }

    #endregion // BS


    #region callbackWAS
    private WasDataResult WasCustomGameResultFn(LitJson.JsonReader _reader, string _str)
    {
        if (_str == "battle_result")
        {
            MafiaAnswer.LogBattleFlow("Battle Result");
            NetworkRsvDataHolder.Instance.battleResult = LitJson.JsonMapper.ToObject<MasterData.BattleResult>(_reader);
        }
        else if (_str == "win_count")
        {
            NetworkRsvDataHolder.Instance.battleResult.challengeWinCount = LitJson.JsonMapper.ToObject<uint>(_reader);
        }
        else if (_str == "lose_count")
        {
            NetworkRsvDataHolder.Instance.battleResult.challengeLoseCount = LitJson.JsonMapper.ToObject<uint>(_reader);
        }
        return WasDataResult.Success;
    }
    #endregion
}
