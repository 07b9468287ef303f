/*
 * Keeps the battle's player info per spawn, the players reserved for creation and the local user's
 * ids, plus two counters that hand out negative ids. AddPlayerInfo fills playerInfos,
 * ReservedCreatePlayer fills reservedCreatePlayers, and GetReservedCreatePlayers joins the two by
 * SpawnInfoId. Clear resets the counters and gives localUserIds a fresh object, while ResetData
 * empties the collections, sets localUserIds to null and leaves the counters unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

using Singleton;
using MafiaPacket;
using MAFIA;

public class BattlePlayerInfoHolder : Singleton<BattlePlayerInfoHolder>
{
    public UnitIDInfo localUserIds;
    int clientUnitID = -1000;	//클라이언트에 한에서 유니크한 가상 유니트id
    int clientPlayerID = -1000;
    public Dictionary<SpawnInfoId, cPlayerInfo> playerInfos = new Dictionary<SpawnInfoId, cPlayerInfo>();
    //ui인게임 캐릭터 선택 창에서 보여줄 리스트
    public Dictionary<SpawnInfoId, List<UnitIDInfo>> reservedCreatePlayers = new Dictionary<SpawnInfoId, List<UnitIDInfo>>();

    /// <summary>
    /// Post-decrement returns the current value and then lowers it, so after Clear the first call
    /// returns -1000 and the next -1001; unit and player ids use separate counters.
    /// </summary>
    public int GenClientPlayerID
    {
        get
        {
            return clientPlayerID--;
        }
    }

    public int GenClientUnitID
    {
        get
        {
            return clientUnitID--;
        }
    }

    /// <summary>
    /// Client_IntoTableNTF를 받을 때, BattleData.Clear하고 나서 얘를 호출해주세요
    /// </summary>
    public void Clear()
    {
        clientUnitID = -1000;
        clientPlayerID = -1000;
        playerInfos.Clear();
        reservedCreatePlayers.Clear();
        localUserIds = new UnitIDInfo();
    }

    public bool IsMyPlayer(int playerId)
    {
        if (localUserIds.player_id == playerId)
            return true;
        else
            return false;
    }




    public bool IsIn(SpawnInfoId spawnInfoId)
    {
        return playerInfos.ContainsKey(spawnInfoId);
    }

    /// <summary>
    /// Builds the key from the packet pair, narrowing the ulong id to int, then defers to the
    /// overload below.
    /// </summary>
    public void AddPlayerInfo(SpawnTypeEnum spawn_type, ulong spawn_id, cPlayerInfo playerInfo)
    {
        SpawnInfoId spawnInfo;
        spawnInfo.spawn_id = (int)spawn_id;
        spawnInfo.spawn_type = spawn_type;
        AddPlayerInfo(spawnInfo, playerInfo);
    }

    public void AddPlayerInfo(SpawnInfoId spawnInfoId, cPlayerInfo playerInfo)
    {
        // Dictionary.Add throws on an existing key, so removing first turns Add into a replace and
        // the last info added for a spawn wins.
        if (playerInfos.ContainsKey(spawnInfoId))
        {
            playerInfos.Remove(spawnInfoId);
        }
        playerInfos.Add(spawnInfoId, playerInfo);
    }
        
    /// <summary>
    /// Reservations for one spawn accumulate in a list, so adding the same UnitIDInfo twice gives
    /// two entries.
    /// </summary>
    public void ReservedCreatePlayer(SpawnInfoId spawnId, UnitIDInfo idInfo)
    {
        if (reservedCreatePlayers.ContainsKey(spawnId))
        {
            reservedCreatePlayers[spawnId].Add(idInfo);
        }
        else
        {
            List<UnitIDInfo> idInfolist = new List<UnitIDInfo>();
            idInfolist.Add(idInfo);
            reservedCreatePlayers.Add(spawnId, idInfolist);
        }
    }

    public void ClearReservedCreatePlayer()
    {
        reservedCreatePlayers.Clear();
    }

    public List<ReservePlayerSet> GetReservedCreatePlayers()
    {
        List<ReservePlayerSet> reservePlayers = new List<ReservePlayerSet>();
        var enumerator = reservedCreatePlayers.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Reserved spawns with no entry in playerInfos are skipped; a matching spawn with two
            // reserved ids yields two sets that share one cPlayerInfo.
            if (playerInfos.ContainsKey(enumerator.Current.Key))
            {
                for (int i = 0; i < enumerator.Current.Value.Count; ++i)
                {
                    ReservePlayerSet reserveSet = new ReservePlayerSet();
                    reserveSet.playerInfo = playerInfos[enumerator.Current.Key];
                    reserveSet.idSet = enumerator.Current.Value[i];
                    reservePlayers.Add(reserveSet);
                }
            }
        }
        return reservePlayers;
    }
    /// <summary>
    /// 날라온 플레이어들 
    /// </summary>
    public void ResetData()
    {
        reservedCreatePlayers.Clear();
        playerInfos.Clear();
        localUserIds = null;
    }
}
