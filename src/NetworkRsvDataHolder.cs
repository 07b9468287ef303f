/*
 * Holds battle data received from the server in one singleton: results, wave and loading info,
 * spawn lists and per-player loading progress. ClearBattleData resets it between battles. The
 * lookup helpers search the spawn list passed to them, not the stored one.
 */
using MasterData;
using System.Collections.Generic;
using UnityEngine;
using MafiaPacket;

public class NetworkRsvDataHolder : Singleton.Singleton<NetworkRsvDataHolder>
{
    public BattleResult battleResult;
    public BattleEndInfo battleEndInfo;

    public uint performance_reward_count;                   // (옛 보상 주석)연승 보상 정보 // 지금은 나의 승점으로 재활용
    public uint max_performance_reward_count;               // 프리그롭은 상대 승점 GuildMatch는 개수제한 있었던것
    // 웨이브정보 추가
    public WaveInfo wave_info;                              // 웨이브정보
    public WaveInfo vs_wave_info;                           // PVE 웨이브 정보
    public LoadingInfo loading_info;                        // 로딩 정보
    public uint pve_table_battle_mapId;                     // pve 테이블 idx 정보
    public MafiaPacket.PlayerSpawnInfos spawnInfos_New = new MafiaPacket.PlayerSpawnInfos();// 소환의 정보
    public MafiaPacket.WaveInfo waveInfos_New = new MafiaPacket.WaveInfo();// 웨이브의 정보
    public LoadingPlayerInfo loading_playerInfo;// 전투 준비 완료 유저 정보

    public int battleUserPlayerId;
    public ulong battleHostUserId;
    public Dictionary<int, int> playerLoadingProgress = new Dictionary<int, int>();

    /// <summary>
    /// Sets the battle fields to new empty objects or to null. battleUserPlayerId, battleHostUserId
    /// and both performance reward counts are not touched and keep their values.
    /// </summary>
    public void ClearBattleData()
    {
        this.battleResult = null;
        this.battleEndInfo = null;
        this.wave_info = new WaveInfo();
        this.vs_wave_info = new WaveInfo();
        this.loading_info = new LoadingInfo();
        this.pve_table_battle_mapId = 0;
        this.spawnInfos_New = new PlayerSpawnInfos();
        this.waveInfos_New = new WaveInfo();
        this.loading_playerInfo = null;
        this.playerLoadingProgress.Clear();
    }

    /// <summary>
    /// Scans the given list in order and returns the first spawn whose player_id matches, or null
    /// when the list is null or nothing matches.
    /// </summary>
    public SpawnedContextInfo GetUserContextInfoByPlayerId(int userPlayerId, PlayerSpawnInfos spawnInfos)
    {
        SpawnedContextInfo ret = null;

        if (spawnInfos == null) return ret;

        for (int i = 0; i < spawnInfos.spawns_.Count; ++i)
        {
            if (spawnInfos.spawns_[i].unit_id_info.player_id == userPlayerId) { ret = spawnInfos.spawns_[i]; break; }
        }

        return ret;
    }

    public SpawnedContextInfo GetUserContextInfoByUserId(ulong userId, PlayerSpawnInfos spawnInfos)
    {
        SpawnedContextInfo ret = null;

        if (spawnInfos == null) return ret;

        for (int i = 0; i < spawnInfos.spawns_.Count; ++i)
        {
            // Only User spawns are matched, so a spawn of another type with the same spawn_id is
            // skipped.
            if (spawnInfos.spawns_[i].spawn_type == SpawnTypeEnum.User
                && spawnInfos.spawns_[i].spawn_id == userId) { ret = spawnInfos.spawns_[i]; break; }
        }

        return ret;
    }

    /// <summary>
    /// Progress is clamped to 0..100 before it is stored, so 150 is saved as 100 and -5 as 0. A
    /// later call for the same player overwrites the earlier value.
    /// </summary>
    public void UpdatePlayerLoadingProgress(int playerID, int progress)
    {
        if (playerLoadingProgress.ContainsKey(playerID))
        {
            playerLoadingProgress[playerID] = Mathf.Clamp(progress, 0, 100);
        }
        else
        {
            playerLoadingProgress.Add(playerID, Mathf.Clamp(progress, 0, 100));
        }
    }

    public int GetPlayerLoadingProgress(int playerID)
    {
        // A player that never reported progress reads as 0.
        return playerLoadingProgress.ContainsKey(playerID) ? playerLoadingProgress[playerID] : 0;
    }
}
