/*
 * Base Unity component that drives a battle's network lifecycle: it cancels matches, builds the
 * player loaders from server spawn data, reports loading progress, handles load-end and new-wave
 * messages, and runs a timeout timer. Subclasses override the virtual request and response hooks,
 * and the protected helpers share the singletons that hold local, enemy and battle data.
 * `_PreparePlayers` must run after the spawn data and host id arrive: it sets the host flag, then
 * the local player, then the other players, and each step reads what the one before it stored.
 * Loading is reported from a coroutine while the loading popup is open, and cancellation always
 * stops the timer before it tears down the matching or battle connection.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Nettention.Proud;
using MafiaPacket;
using System.Net.Sockets;
using MAFIA;
using MafiaDebug;

public class NetControllerBase : MonoBehaviour
{
    /// <summary>
    /// Each member's name is turned into a localization key by `_CancelMatch` and `_CancelBattle`,
    /// so `MS_CONNECT_FAIL` looks up "Net_Error_MS_CONNECT_FAIL". Renaming a member changes the
    /// text shown. `NONE` means no popup is shown.
    /// </summary>
    public enum NetErrorType
    {
        NONE,
        WAS_MATCH_FAIL,
        MS_CONNECT_FAIL,
        MS_CONNECT_TIMEOUT,
        MS_ENTER_FAIL,
        MS_REGISTER_FAIL,
        MS_MATCH_FAIL,
        MS_MATCH_TIMOUT,
        BS_CONNECT_FAIL,
        BS_CONNECT_TIMEOUT,
        WAS_LOAD_OPPONENT_FAIL, // PVE only
        WAS_LOAD_SPORSOR_OPPONENET_FAIL, // PVE only,
        BS_JOIN_TIMEOUT,
        END_WAS
    }
    public BattleSceneManagerBase OwnerManager;
    /// <summary>
    /// Default duration for `_ResetTimeOutTimer` when the caller passes none.
    /// </summary>
    protected const float _TCPtimOutDuration = 10f; //second
    protected const float _WAStimOutDuration = 25f; //second
    protected bool _loadedDone;
    protected bool _readyDone;
    protected float _startJoinTime;
    protected ulong _matchReqTime;

    protected const float _joinTimeOutTime = 25f;

    /// <summary>
    /// One timer shared by every timeout in this controller, so starting a new timeout replaces the
    /// pending one.
    /// </summary>
    protected mfRealTimTimer _timer = new mfRealTimTimer();
    protected ulong _matchedTime = 0xFFFFFFFFFFFFFFFF;

    /// <summary>
    /// Clears the received-result flag before asking for the end of the match, then hands the end
    /// info to CEO. It always returns true.
    /// </summary>
    protected bool BattleEnd(object battleEndInfo)
    {
        GameManager.Instance.recievedGameResult = false;
        this.Req_Was_EndMatch();
        CEO.Instance.BattleEnd(battleEndInfo);
        return true;
    }

    #region DATA_INITIAL // 게임 데이터 초기화          
    /// <summary>
    /// Looks up the map row for the loading info's map id and picks which car path to load. When
    /// the test flag is on and a custom path name is set, that name wins over the map's own path
    /// name.
    /// </summary>
    protected void _SetMapInfo()
    {
        CSVManager.Instance.mapTable.GetInfo((uint)OwnerManager.loadingInfo.battle_map_id, out OwnerManager.mapInfo);
        if (OwnerManager.mapInfo == null)
        {
            MafiaDebug.Debug.LogErrorFormat("NetControllerBase _SetMapInfo {0}", OwnerManager.loadingInfo.battle_map_id);
        }
        if (NorveTorSkillTest.Instance.useCustomMapId && !string.IsNullOrEmpty(NorveTorSkillTest.Instance.customPathName))
            GameManager.Instance.willLoadCarPathName = NorveTorSkillTest.Instance.customPathName;
        else
            GameManager.Instance.willLoadCarPathName = OwnerManager.mapInfo.PathName;
    }

    public virtual void Req_BS_Ready() { }
    #endregion
    public virtual void Req_MS_Match()
    { }

    public virtual bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
    {
        return true;
    }

    public virtual void Req_WAS_Match()
    { }

    public virtual void Req_Was_EndMatch()
    { }

    /// <summary>
    /// Only sends the cancel request. The local cleanup happens when the reply reaches
    /// `Res_Cancel_MS_Match`.
    /// </summary>
    public virtual void Req_Cancel_MS_Match()
    {
        MatchingServerClient.Instance.Req_CancelMatchRequest();
    }

    /// <summary>
    /// Passes `NONE`, so a user-requested cancel shows no error popup but still stops the timer,
    /// disconnects and broadcasts the cancel.
    /// </summary>
    public virtual bool Res_Cancel_MS_Match()
    {
        _CancelMatch(NetErrorType.NONE);
        return true;
    }

    public virtual void Req_WAS_GetUerInfo()
    { }

    public virtual void Req_BS_Exit()
    {
        BattleServerClient.Instance.sendPacketHandler.SendExitBattle();
    }


    #region TEST_BATTLE
    #region Create Player
    /// <summary>
    /// Queues one enemy AI loader for each spawn row of the map. Both user spawn types are skipped.
    /// `hostAI` is set directly from the local host flag instead of through `_SetHostAIData`, and
    /// the loader gets an empty `UnitIDInfo`.
    /// </summary>
    protected void _AddPreLoadPlayer(uint mapId)
    {
        List<SpawnInfoId> ids = CSVManager.Instance.mapTable.GetAllSpawnInfoId(mapId);
        for (int i = 0; i < ids.Count; ++i)
        {
            if (ids[i].spawn_type == SpawnTypeEnum.User)
                continue;
            if (ids[i].spawn_type == SpawnTypeEnum.User_dressup)
                continue;

            SpawnInfoId id = ids[i];

            cPlayerInfo info = CSVManager.Instance.playerTable.TocPlayerInfo((uint)id.spawn_id);

            info.playerData.localUser = false;
            info.playerData.team = BATTLE_TEAM.ENEMY;

            info.playerData.userType = BATTLE_USER_TYPE.AI;
            info.playerData.spawnType = id.spawn_type;

            info.playerData.controlledTarget = false;

            if (LocalUserData.Instance.localHost)
            {
                info.playerData.hostAI = true;
            }
            else
            {
                info.playerData.hostAI = false;
            }

            SpawnInfoId pid;
            pid.spawn_id = id.spawn_id;
            pid.spawn_type = id.spawn_type;

            UnitIDInfo nullUnitIdInfo = new UnitIDInfo();

            BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(pid, info, false, null, nullUnitIdInfo));
        }

    }
    #endregion
    #endregion
    #region READY BATTLE

    // BS 게임 데이터 초기화
    #region Create Player
    void _SetLocalHostData()
    {
        // Compares the host id from the server with both account ids and marks exactly one side as
        // host. If neither matches, both flags keep their previous values, and `_SetHostAIData`
        // reads them later.
        if (LocalUserData.Instance.account_idx == NetworkRsvDataHolder.Instance.battleHostUserId)
        {
            LocalUserData.Instance.localHost = true;
            EnemyUserData.Instance.localHost = false;
        }
        else if (EnemyUserData.Instance.account_idx == NetworkRsvDataHolder.Instance.battleHostUserId)
        {
            LocalUserData.Instance.localHost = false;
            EnemyUserData.Instance.localHost = true;
        }
    }

    protected virtual cPlayerInfo _GetUserPlayerInfo()
    {
        return BattleDataConvertor.TocPlayerInfo(LocalUserData.Instance);
    }

    /// <summary>
    /// Builds the locally controlled player from the spawn entry whose player id matches the battle
    /// user id. If no entry is found, nothing is queued. A User entry for the local account uses
    /// the account data, and a non-user entry uses the player table.
    /// </summary>
    protected virtual void _PrepareMyPlayer()
    {
        SpawnedContextInfo userContextInfo = NetworkRsvDataHolder.Instance.GetUserContextInfoByPlayerId(NetworkRsvDataHolder.Instance.battleUserPlayerId, NetworkRsvDataHolder.Instance.spawnInfos_New);
        if (userContextInfo == null)
            return;

        cPlayerInfo info = null;
        if (userContextInfo.spawn_type == SpawnTypeEnum.User && userContextInfo.spawn_id == LocalUserData.Instance.account_idx)
        {
            info = _GetUserPlayerInfo();
            MafiaDebug.Debug.Log("[MatchingServer]", string.Format("_GetUserPlayerInfo : {0}", info));
        }
        else if (userContextInfo.spawn_type != SpawnTypeEnum.User)
        {
            info = CSVManager.Instance.playerTable.TocPlayerInfo((uint)userContextInfo.spawn_id);
        }

        info.playerData.team = BATTLE_TEAM.FRIENDLY;

        info.playerData.userType = BATTLE_USER_TYPE.USER;
        info.playerData.spawnType = userContextInfo.spawn_type;

        info.playerData.playerPositionRandomValue = userContextInfo.unit_id_info.nPositionRandomValue;

        info.playerData.controlledTarget = true;

        SpawnInfoId pid;
        pid.spawn_id = (int)userContextInfo.spawn_id;
        pid.spawn_type = userContextInfo.spawn_type;

        UnitIDInfo unitIdInfo = BattleDataConvertor.ToUnitIDInfo(userContextInfo);
        // The stored ids are read by `_PrepareGamePlayers`, `_PrepareSpawnPlayer` and the loading
        // report to skip the local player and to compare team ids. This step must therefore run
        // before them.
        BattlePlayerInfoHolder.Instance.localUserIds = unitIdInfo;
        BattleDataConvertor.MappingcPlayerInfo(ref info, unitIdInfo);
        // Runs after `MappingcPlayerInfo` so the mapped player id is used. For the local player
        // this sets USER with `hostAI` false and overrides nothing set above.
        _SetHostAIData(info);
        BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(pid, info, true, null, unitIdInfo));
    }

    /// <summary>
    /// Queues one loader for a player that spawns mid-battle, such as a wave enemy. A User entry is
    /// resolved only when it is the enemy account, and any other type comes from the player table.
    /// The team is FRIENDLY only when its team id equals the local player's.
    /// </summary>
    protected virtual void _PrepareSpawnPlayer(SpawnedContextInfo spawnInfo)
    {
        SpawnedContextInfo spawnContextInfo = spawnInfo;
        if (spawnContextInfo == null)
            return;

        cPlayerInfo info = null;
        if (spawnContextInfo.spawn_type == SpawnTypeEnum.User && spawnContextInfo.spawn_id == EnemyUserData.Instance.account_idx)
        {
            info = BattleDataConvertor.TocPlayerInfo(EnemyUserData.Instance);
        }
        else if (spawnContextInfo.spawn_type != SpawnTypeEnum.User)
        {
            info = CSVManager.Instance.playerTable.TocPlayerInfo((uint)spawnContextInfo.spawn_id);
        }

        info.playerData.team = BattlePlayerInfoHolder.Instance.localUserIds.team_id == spawnInfo.unit_id_info.team_id ? BATTLE_TEAM.FRIENDLY : BATTLE_TEAM.ENEMY;

        info.playerData.spawnType = spawnContextInfo.spawn_type;

        info.playerData.playerPositionRandomValue = spawnContextInfo.unit_id_info.nPositionRandomValue;

        info.playerData.localUser = false;

        info.playerData.controlledTarget = false;

        SpawnInfoId spawnId;
        spawnId.spawn_id = (int)spawnContextInfo.spawn_id;
        spawnId.spawn_type = spawnContextInfo.spawn_type;

        UnitIDInfo unitIdInfo = BattleDataConvertor.ToUnitIDInfo(spawnContextInfo);

        BattleDataConvertor.MappingcPlayerInfo(ref info,unitIdInfo);
        _SetHostAIData(info);
        BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(spawnId, info, true, null, unitIdInfo));
    }

    /// <summary>
    /// Queues every spawn entry except the local player, matched by player id. Entries whose info
    /// cannot be resolved by `_GetPlayerInfo` are skipped silently, because it returns null for a
    /// user entry that is not the enemy account.
    /// </summary>
    void _PrepareGamePlayers()
    {
        for (int i = 0; i < NetworkRsvDataHolder.Instance.spawnInfos_New.spawns_.Count; i++)
        {
            SpawnedContextInfo gameContextInfo = NetworkRsvDataHolder.Instance.spawnInfos_New.spawns_[i];
            cPlayerInfo info = null;

            //my info
            if (gameContextInfo.unit_id_info.player_id == BattlePlayerInfoHolder.Instance.localUserIds.player_id)
                continue;
            
            UnitIDInfo unitIdInfo = _GetPlayerInfo(ref gameContextInfo, out info);
            if (info != null)
            {
                info.playerData.team = BattlePlayerInfoHolder.Instance.localUserIds.team_id == gameContextInfo.unit_id_info.team_id ? BATTLE_TEAM.FRIENDLY : BATTLE_TEAM.ENEMY;

                info.playerData.spawnType = gameContextInfo.spawn_type;

                info.playerData.controlledTarget = false;

                SpawnInfoId pid;
                pid.spawn_id = (int)gameContextInfo.spawn_id;
                pid.spawn_type = gameContextInfo.spawn_type;
                _SetHostAIData(info);                
                BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(pid, info, true, null, unitIdInfo));
            }
        }
    }
    #endregion

    #region Create Wave Enemy    
    /// <summary>
    /// Queues enemies for every map spawn row except plain User rows. Unlike `_AddPreLoadPlayer`,
    /// User_dressup rows are included here. `_SetHostAIData` then decides their user type from the
    /// host flag.
    /// </summary>
    void _PrepareWavePlayer()
    {
        uint mapId = OwnerManager.mapInfo.ID;
        List<SpawnInfoId> ids = CSVManager.Instance.mapTable.GetAllSpawnInfoId(mapId);
        for (int i = 0; i < ids.Count; ++i)
        {
            if (ids[i].spawn_type == SpawnTypeEnum.User)
                continue;

            SpawnInfoId id = ids[i];

            cPlayerInfo info = CSVManager.Instance.playerTable.TocPlayerInfo((uint)id.spawn_id);

            info.playerData.localUser = false;
            info.playerData.team = BATTLE_TEAM.ENEMY;

            info.playerData.spawnType = id.spawn_type;

            info.playerData.controlledTarget = false;

            SpawnInfoId pid;
            pid.spawn_id = id.spawn_id;
            pid.spawn_type = id.spawn_type;

            UnitIDInfo unitIdInfo = new UnitIDInfo();
            _SetHostAIData(info);
            BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(pid, info, false, null, unitIdInfo));
        }
    }

    /// <summary>
    /// Like `_PrepareWavePlayer`, but the rows come from the wave info the server sent, and the
    /// team is taken from the entry's team id instead of always ENEMY.
    /// </summary>
    protected void _PrepareWaveInfoPlayer()
    {
        uint mapId = OwnerManager.mapInfo.ID;
        List<SpawnInfo> spawninfo = NetworkRsvDataHolder.Instance.waveInfos_New.spawns;
        for (int i = 0; i < spawninfo.Count; ++i)
        {
            if (spawninfo[i].spawned_context_info.spawn_type == SpawnTypeEnum.User)
                continue;

            cPlayerInfo info = CSVManager.Instance.playerTable.TocPlayerInfo((uint)spawninfo[i].spawned_context_info.spawn_id);

            info.playerData.localUser = false;
            info.playerData.team = BattlePlayerInfoHolder.Instance.localUserIds.team_id == spawninfo[i].spawned_context_info.unit_id_info.team_id ? BATTLE_TEAM.FRIENDLY : BATTLE_TEAM.ENEMY;

            info.playerData.spawnType = spawninfo[i].spawned_context_info.spawn_type;

            info.playerData.controlledTarget = false;

            SpawnInfoId pid;
            pid.spawn_id = (int)spawninfo[i].spawned_context_info.spawn_id;
            pid.spawn_type = spawninfo[i].spawned_context_info.spawn_type;

            UnitIDInfo unitIdInfo = new UnitIDInfo();
            _SetHostAIData(info);
            BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(pid, info, false, null, unitIdInfo));
        }
    }

    /// <summary>
    /// Returns the mapped `UnitIDInfo` and fills `playerInfo`, or returns null with `playerInfo`
    /// null. User and User_ai entries resolve only when `spawn_id` equals the enemy account index.
    /// Every other type is looked up in the player table by `spawn_id`.
    /// </summary>
    protected virtual UnitIDInfo _GetPlayerInfo(ref SpawnedContextInfo playerContextInfo, out cPlayerInfo playerInfo)
    {
        playerInfo = null;
        if (playerContextInfo.spawn_type == SpawnTypeEnum.User || playerContextInfo.spawn_type == SpawnTypeEnum.User_ai)
        {
            // 예외처리
            if (playerContextInfo.spawn_id == EnemyUserData.Instance.account_idx)
            {
                playerInfo = BattleDataConvertor.TocPlayerInfo(EnemyUserData.Instance);
            }
        }
        else
        {
            playerInfo = CSVManager.Instance.playerTable.TocPlayerInfo((uint)playerContextInfo.spawn_id);
        }
        if(playerInfo != null)
        {
            UnitIDInfo unitIdInfo = BattleDataConvertor.ToUnitIDInfo(playerContextInfo);
            BattleDataConvertor.MappingcPlayerInfo(ref playerInfo,  unitIdInfo);
            return unitIdInfo;
        }
        return null;
    }

    /// <summary>
    /// Assigns the control role. The local player is always USER with `hostAI` false. Otherwise,
    /// User and User_dressup spawns are USER, and any other spawn is AI. An AI is host-driven
    /// (`hostAI` true) only on the client whose host flag is set. This overwrites any `userType`
    /// the caller set earlier.
    /// </summary>
    protected void _SetHostAIData(cPlayerInfo info)
    {
        if (BattlePlayerInfoHolder.Instance.IsMyPlayer(info.playerData.player_id))
        {
            info.playerData.hostAI = false;
            info.playerData.userType = BATTLE_USER_TYPE.USER;
        }
        else if (LocalUserData.Instance.localHost)
        {
            if (info.playerData.spawnType == SpawnTypeEnum.User || info.playerData.spawnType == SpawnTypeEnum.User_dressup)
            {
                info.playerData.hostAI = false;
                info.playerData.userType = BATTLE_USER_TYPE.USER;
            }
            else
            {
                info.playerData.hostAI = true;
                info.playerData.userType = BATTLE_USER_TYPE.AI;
            }
        }
        else
        {
            if (info.playerData.spawnType == SpawnTypeEnum.User || info.playerData.spawnType == SpawnTypeEnum.User_dressup)
            {
                info.playerData.hostAI = false;
                info.playerData.userType = BATTLE_USER_TYPE.USER;
            }
            else
            {
                info.playerData.hostAI = false;
                info.playerData.userType = BATTLE_USER_TYPE.AI;
            }
        }
    }
    #endregion

    /// <summary>
    /// The order matters. The host flag must be set before `_SetHostAIData` runs, and
    /// `_PrepareMyPlayer` must store the local ids before `_PrepareGamePlayers` compares player and
    /// team ids against them.
    /// </summary>
    protected void _PrepareContextPlayers()
    {
        MafiaDebug.Debug.Log("[MatchingServer]", "_PrepareContextPlayers _SetLocalHostData");
        _SetLocalHostData();
        MafiaDebug.Debug.Log("[MatchingServer]", "_PrepareContextPlayers _PrepareMyPlayer");
        _PrepareMyPlayer();
        MafiaDebug.Debug.Log("[MatchingServer]", "_PrepareContextPlayers _PrepareGamePlayers");
        _PrepareGamePlayers();        
    }
    protected void _PrepareWavePlayers()
    {
        _PrepareWavePlayer();
    }
    /// <summary>
    /// Context players come first so that the local ids and host flag are in place when map wave
    /// enemies are queued.
    /// </summary>
    protected void _PreparePlayers()
    {
        MafiaDebug.Debug.Log("[MatchingServer]", "_PreparePlayers _PrepareContextPlayers");
        _PrepareContextPlayers();
        MafiaDebug.Debug.Log("[MatchingServer]", "_PreparePlayers _PrepareWavePlayers");
        _PrepareWavePlayers();        
    }
    #endregion

    #region START LOADING STATE     
    protected void _StartLoading()
    {
        StartCoroutine(_StartLodingState());
    }

    /// <summary>
    /// Waits 3 seconds, starts loading, then waits for the loading popup to open and skips one more
    /// frame. While the popup stays open, it reports progress to the battle server.
    /// </summary>
    protected IEnumerator _StartLodingState()
    {
        yield return new WaitForSeconds(3.0f);

        CEO.Instance.StartLoading(OwnerManager.loadingInfo.start_point, OwnerManager.mapInfo);

        float progressRatio = 0.0f;
        float currentProgress = 0.0f;
        float prevProgress = -1.0f;
        while (!PopupManager.IsOpendPopup("LoadingPagePopup"))
            yield return null;
        yield return null;
        while (PopupManager.IsOpendPopup("LoadingPagePopup"))
        {
            // Each scene gets an equal share, and the current scene's own progress fills its
            // share. Example: 4 scenes, current count 1, scene progress 0.5 gives 0.25 × 0.5 +
            // 0.25 × 1 = 0.375, which is reported as 37.
            progressRatio = 1.0f / (float)mfSceneManager.Instance.LoadingSceneTotalCount;
            currentProgress = progressRatio * mfSceneManager.Instance.LoadingSceneProgress + progressRatio * mfSceneManager.Instance.LoadingSceneCurrentCount;

            // A report is sent only when progress has risen by more than 0.1 since the last one.
            // Because `prevProgress` starts at -1, the first frame always sends, even at 0.
            if (prevProgress + 0.1f < currentProgress)
            {
                prevProgress = currentProgress;
                // Capped at 99 so that 100 is sent only by `Req_Load_End` once loading has really
                // finished.
                BattleServerClient.Instance.sendPacketHandler.SendLoadingState(BattlePlayerInfoHolder.Instance.localUserIds.player_id, Mathf.Min(99, (int)(currentProgress * 100.0f)));
            }

            yield return null;
        }

    }
    #endregion


    #region START BATTLE
    /// <summary>
    /// Marks loading done. When battle end info is already held (the duel case), the load-end event
    /// is raised locally. Otherwise the server is told this player is at 100 percent.
    /// </summary>
    public virtual void Req_Load_End()
    {
        OwnerManager.battleState = BattleState.LoadEnd;
        // 듀얼
        if (NetworkRsvDataHolder.Instance.battleEndInfo != null)
        {
            RadioStation.DuelLoadEnd();
        }
        else
        {
            BattleServerClient.Instance.sendPacketHandler.SendLoadingState(BattlePlayerInfoHolder.Instance.localUserIds.player_id, 100);
        }
    }

    /// <summary>
    /// The server's load-finish time sets the car path clock before the load-end event is raised,
    /// so listeners see the path already in sync.
    /// </summary>
    public bool Res_BS_Load_End(HostID remote, RmiContext rmiContext, ulong loding_finnishTime)
    {
        GameManager.Instance.carPathManager.SyncCarPathTime(loding_finnishTime);

        RadioStation.DuelLoadEnd();

        return true;
    }

    /// <summary>
    /// The new enemies must be queued into the loader before the player controller adds their infos
    /// and starts the wave.
    /// </summary>
    public bool Res_BS_PVENewWave(HostID remote, RmiContext rmiContext, WaveInfo wave_info)
    {
        _AddEnemyWave(wave_info);
        OwnerManager.battlePlayerController.AddInitPlayerInfos(wave_info);
        OwnerManager.battlePlayerController.StartWave();

        return true;
    }

    /// <summary>
    /// A null wave or a null spawn list is ignored, and nothing is queued.
    /// </summary>
    protected void _AddEnemyWave(WaveInfo enemyWave)
    {
        if (enemyWave != null && enemyWave.spawns != null)
        {
            // 올라온 정보 list로 정리
            for (int i = 0; i < enemyWave.spawns.Count; ++i)
            {
                _PrepareSpawnPlayer(enemyWave.spawns[i].spawned_context_info);
            }
        }
    }
    #region START LOADING STATE     
    /// <summary>
    /// Builds the team and opponent lists for the loading screen. The local account's User entry
    /// goes to the team. Any other User or User_ai entry goes to the opponents, using the enemy
    /// user's data. Entries of other types are left out. A missing family gives an empty family
    /// name.
    /// </summary>
    protected virtual void _StartLoadingPlayerInfo(PlayerSpawnInfos spawninfo)
    {
        // 로딩 할 데이터 정리
        LoadingPlayerInfo info = new LoadingPlayerInfo();
        for (int i = 0, cnt = spawninfo.spawns_.Count; i < cnt; ++i)
        {
            // 나
            if (spawninfo.spawns_[i].spawn_type == SpawnTypeEnum.User
                 && spawninfo.spawns_[i].spawn_id == LocalUserData.Instance.account_idx)
            {
                info.AddTeamMember(new LoadingPlayerCellData(spawninfo.spawns_[i].unit_id_info.player_id, LocalUserData.Instance.selectedShooter.character_master_id, LocalUserData.Instance.family == null ? string.Empty : LocalUserData.Instance.family.family_name, LocalUserData.Instance.user_nickname,false));
            }
            // 적 일반 
            else if (spawninfo.spawns_[i].spawn_type == SpawnTypeEnum.User)
            {
                info.AddOpponentMember(new LoadingPlayerCellData(spawninfo.spawns_[i].unit_id_info.player_id, EnemyUserData.Instance.selectedShooter.character_master_id, EnemyUserData.Instance.family == null ? string.Empty : EnemyUserData.Instance.family.family_name, EnemyUserData.Instance.user_nickname,false));
            }
            // 적 PVE
            else if (spawninfo.spawns_[i].spawn_type == SpawnTypeEnum.User_ai)
            {
                info.AddOpponentMember(new LoadingPlayerCellData(spawninfo.spawns_[i].unit_id_info.player_id, EnemyUserData.Instance.selectedShooter.character_master_id, EnemyUserData.Instance.family == null ? string.Empty : EnemyUserData.Instance.family.family_name, EnemyUserData.Instance.user_nickname,false));
            }
        }
        NetworkRsvDataHolder.Instance.loading_playerInfo = info;
    }
    #endregion


    #endregion

    #region TIME OUT TIMER
    /// <summary>
    /// Replaces any running timeout. Cancelling first also removes the previous `InvokeRepeating`,
    /// so `UpdateTimer` never runs twice per second. The callback is set before the timer starts,
    /// and `UpdateTimer` is then called every second, starting at once.
    /// </summary>
    protected virtual void _ResetTimeOutTimer(Action timeOutFunc, float duration = _TCPtimOutDuration)
    {
        _CancelTimOutTimer();
        _timer.Init(duration);
        _timer.SetCallBack(timeOutFunc);
        _timer.StartTimer();
        InvokeRepeating("UpdateTimer", 0.0f, 1.0f);
    }

    /// <summary>
    /// Clears the callback and stops the timer, so a timeout that is due cannot fire after a
    /// cancel, and stops the repeating `UpdateTimer` calls.
    /// </summary>
    protected virtual void _CancelTimOutTimer()
    {
        _timer.ResetCallback();
        _timer.StopTimer();
        CancelInvoke("UpdateTimer");
    }

    void UpdateTimer()
    {
        if (_timer != null)
        {
            _timer.UpdateSecond();
        }
    }
    #endregion

    #region Cancel
    /// <summary>
    /// A popup with the localized error appears only for a non-`NONE` type, with `callback` run
    /// from its OK button. In every case the timer is stopped, the matching server is disconnected,
    /// and the match-cancel event is broadcast.
    /// </summary>
    protected virtual void _CancelMatch(NetErrorType type = NetErrorType.NONE, Action callback = null)
    {
        if (type != NetErrorType.NONE)
        {
            PopupManager.InfoOK_Text(Localization.Get(string.Format("Net_Error_{0}", type.ToString())), callback);
        }
        _CancelTimOutTimer();

        CEO.Instance.DisconnectMatchingServer();        

        RadioStation.MatchCanceled();
    }

    /// <summary>
    /// The battle-level counterpart of `_CancelMatch`. Its popup has no callback. It also closes
    /// the wait-for-opponent popup, then shuts down through CEO instead of only leaving the
    /// matching server, and broadcasts a battle cancel.
    /// </summary>
    public void _CancelBattle(NetErrorType type)
    {               
        if (type != NetErrorType.NONE)
        {
            PopupManager.InfoOK_Text(Localization.Get(string.Format("Net_Error_{0}", type.ToString())), null);
        }
        _CancelTimOutTimer();
        _CloseWaitForOpponent();

        CEO.Instance.ShutDown();

        RadioStation.BattleCanceled();
    }
    #endregion

    #region CLOSE POPUP
    protected void _CloseWaitForOpponent() { PopupManager.Close<WaitForOpponentPopup>(); }
    #endregion
}
