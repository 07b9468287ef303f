/*
 * Describes one spawn in a battle wave: which player table entry to spawn, when and where. Its
 * text columns are parsed lazily into enums and cached in private fields, and its asset list comes
 * from the referenced player's NPC asset list, which is how a wave collects assets for all its
 * spawn slots.
 */
using System;
using System.Collections.Generic;
using MAFIA;
using Singleton;

namespace MasterData {
/// <summary>
/// 스폰 정보
/// </summary>
[Serializable]
public class MasterSpawnInfo
{
    public uint ID;
    public string Desc;
    public uint Player_TPlayer_ID;
    public string SpawnType;
    public uint WaveEnd;
    public uint WaveStay;
    public uint Position;
    public string Direction;
    public string DeathCondition;
    public float DelayTime;

    /// <summary>
    /// Parse caches for the three enum properties; each stays at NONE until the first read.
    /// </summary>
    BATTLE_TEAM _WaveDirection;
    SPAWN_DEATH_CONDITION _DeathDeathCondition;
    SPAWN_WAVE_TYPE _SpawnType;

    public BATTLE_TEAM WaveDirection
    {
        get
        {
            // NONE is the cache's empty marker, so a Direction that names it is parsed again
            // on every read.
            if (_WaveDirection == BATTLE_TEAM.NONE)
            {
                _WaveDirection = (BATTLE_TEAM)Enum.Parse(typeof(BATTLE_TEAM), Direction);
            }
            return _WaveDirection;
        }
    }

    public SPAWN_DEATH_CONDITION DeathDeathCondition
    {
        get
        {
            // Same NONE-as-unparsed rule as WaveDirection; text that isn't a member name makes
            // Enum.Parse throw.
            if (_DeathDeathCondition == SPAWN_DEATH_CONDITION.NONE)
            {
                _DeathDeathCondition = (SPAWN_DEATH_CONDITION)Enum.Parse(typeof(SPAWN_DEATH_CONDITION), DeathCondition);
            }
            return _DeathDeathCondition;
        }
    }

    public SPAWN_WAVE_TYPE SpawnWaveType
    {
        get
        {
            // Same lazy parse-and-cache as above.
            if (_SpawnType == SPAWN_WAVE_TYPE.NONE)
            {
                _SpawnType = (SPAWN_WAVE_TYPE)Enum.Parse(typeof(SPAWN_WAVE_TYPE), SpawnType);
            }
            return _SpawnType;
        }
    }

    /// <summary>
    /// 리스폰 위치 리턴
    /// </summary>
    public TRACK_POSITION_ZONE GetPosition(bool backPosition)
    {
        if (backPosition == true)
        {
            return (TRACK_POSITION_ZONE)(int)(Position * UInt64.MaxValue);
        }
        else
        {
            // The stored number is cast straight to the zone enum with no range check.
            return (TRACK_POSITION_ZONE)((int)Position);
        }
    }

    public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
    {
        List<PrepareAsset> retVal = new List<PrepareAsset>();

        MasterPlayerInfo playerData = Singleton<CSVManager>.Instance.playerTable.GetInfo(Player_TPlayer_ID);
        // An unknown player ID yields an empty list rather than null.
        if (playerData != null)
        {
            retVal.AddRange(playerData.GetLoadAssetKeyListForNPCPlayer(assetType));
        }
        return retVal;
    }
}
}
