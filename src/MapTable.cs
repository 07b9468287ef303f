/*
 * Holds map definitions keyed by uint ID, loaded from a CSV file or the master map array, and
 * answers two queries over them. One picks a random map from a path group. The other expands a
 * map's battle-wave list into spawn entries by chaining through the battle-wave and spawn tables
 * held by CSVManager, so those tables must be filled first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MAFIA;
using Singleton;
using MafiaPacket;

public class MapTable : CSVTableBase<uint, MasterData.MasterMapInfo>
{

    const string fileName = "Map";

    public MapTable()
    {
    }

    public static MapTable CreateTable(bool load)
    {
        MapTable table = new MapTable();
        if (load)
        {
            table.LoadTable(PathGetter.GetCsvFilePath(fileName));
        }

        return table;
    }

    protected override void _LoadInfo()
    {
        int index = 0;
        // Row 0 is the header, and columns are read in the fixed order below. A repeated ID makes
        // Add throw.
        for (int i = 1; i < tableHeight; ++i)
        {
            MasterData.MasterMapInfo info = new MasterData.MasterMapInfo();

            index = 0;

            ReadNext(ref info.ID, index++, i);

            ReadNext(ref info.MapPathGroupID, index++, i);

            ReadNext(ref info.BattleType, index++, i);

            ReadNext(ref info.Name, index++, i);

            ReadNext(ref info.Desc, index++, i);

            ReadNext(ref info.PathName, index++, i);

            ReadNext(ref info.SceneName, index++, i);

            ReadNext(ref info.Win_TWinCondition_ID, index++, i);

            ReadNext(ref info.Spawn_TBattleWave_ID, index++, i);

            ReadNext(ref info.StartDirection, index++, i);

            ReadNext(ref info.Special_TPlayer_ID, index++, i);

            ReadNext(ref info.BGM_TBGM_Name, index++, i);

            ReadNext(ref info.Cutscene_AssetBundleName, index++, i);

            ReadNext(ref info.StartCutsceneName, index++, i);

            ReadNext(ref info.PlayCutsceneName, index++, i);

            ReadNext(ref info.EndCutsceneName, index++, i);

            ReadNext(ref info.SE1_Target, index++, i);

            ReadNext(ref info.SE1_ID, index++, i);

            ReadNext(ref info.SE2_Target, index++, i);

            ReadNext(ref info.SE2_ID, index++, i);

            ReadNext(ref info.SE3_Target, index++, i);

            ReadNext(ref info.SE3_ID, index++, i);

            tableData.Add(info.ID, info);
        }
    }

    public override void SetFromMasterTable()
    {
        if (null == MasterTable.Instance.master_map)
        {
            return;
        }

        tableData.Clear();

        tableData = MasterTable.Instance.master_map.ToDictionary(v => v.ID, v => v);
    }

    /// <summary>
    /// 주어진 맵 그룹id에 해당하는 맵 중 하나를 반환한다.
    /// </summary>
    public uint GetMapIDFromMapGroupID(uint mapGroupID)
    {
        List<uint> idList = new List<uint>();

        // Collects every map whose MapPathGroupID matches, in dictionary enumeration order.
        var enumerator = tableData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.MapPathGroupID == mapGroupID)
            {
                idList.Add(enumerator.Current.Value.ID);
            }
        }

        // The int form of Random.Range excludes the upper bound, so with 3 matches the index is 0
        // to 2. With no match the list is empty: Range(0, 0) returns 0 and idList[0] throws, so
        // the group must contain at least one map.
        int randomIndex = UnityEngine.Random.Range(0, idList.Count);

        return idList[randomIndex];
    }

    /// <summary>
    /// 주어진 map id의 모든 spawn id 를 반환하는 함수 (MINION, FIGHER)
    /// </summary>
    public List<SpawnInfoId> GetAllSpawnInfoId(uint mapId)
    {
        MasterData.MasterMapInfo mapInfo = GetInfo(mapId);

        List<SpawnInfoId> spawnInfoList = new List<SpawnInfoId>();

        // An unknown map ID yields an empty list, not null.
        if (mapInfo != null)
        {
            // Spawn_TBattleWave_ID is a bracketed, comma-separated list, so "[3,5]" splits into
            // "3" and "5". Empty pieces are dropped.
            string[] spawnString = mapInfo.Spawn_TBattleWave_ID.Split(new string[] { "[", "]", "," }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < spawnString.Length; i++)
            {
                uint battleWaveId = 0;

                // Entries that are not valid uint values are skipped instead of failing the whole
                // map.
                if (!uint.TryParse(spawnString[i], out battleWaveId))
                {
                    continue;
                }
            
                MasterData.MasterBattleWaveInfo battleWaveInfo = Singleton<CSVManager>.Instance.battleWaveTable.GetInfo(battleWaveId);

                // Waves missing from the battle-wave table add nothing.
                if (battleWaveInfo != null)
                {
                    // Each wave yields up to eight entries, the four M slots and then the four F
                    // slots. Slots whose spawn resolves to player ID 0 are left out below. For
                    // example, a wave with only M1 and F2 set gives two entries in that order.
                    SpawnInfoId m1InfoId = _GetSpawnID(battleWaveInfo.M1_TSpawn_ID);
                    SpawnInfoId m2InfoId = _GetSpawnID(battleWaveInfo.M2_TSpawn_ID);
                    SpawnInfoId m3InfoId = _GetSpawnID(battleWaveInfo.M3_TSpawn_ID);
                    SpawnInfoId m4InfoId = _GetSpawnID(battleWaveInfo.M4_TSpawn_ID);

                    SpawnInfoId f1InfoId = _GetSpawnID(battleWaveInfo.F1_TSpawn_ID); 
                    SpawnInfoId f2InfoId = _GetSpawnID(battleWaveInfo.F2_TSpawn_ID); 
                    SpawnInfoId f3InfoId = _GetSpawnID(battleWaveInfo.F3_TSpawn_ID); 
                    SpawnInfoId f4InfoId = _GetSpawnID(battleWaveInfo.F4_TSpawn_ID);

                    if (m1InfoId.spawn_id > 0)
                    {
                      spawnInfoList.Add(m1InfoId); 
                    }

                    if (m2InfoId.spawn_id > 0)
                    {
                        spawnInfoList.Add(m2InfoId);
                    }

                    if (m3InfoId.spawn_id > 0)
                    {
                        spawnInfoList.Add(m3InfoId);
                    }

                   if (m4InfoId.spawn_id > 0)
                   {
                       spawnInfoList.Add(m4InfoId);
                   }

                   if (f1InfoId.spawn_id > 0)
                   {
                        spawnInfoList.Add(f1InfoId);
                   }

                   if (f2InfoId.spawn_id > 0)
                   {
                       spawnInfoList.Add(f2InfoId);
                   }

                   if (f3InfoId.spawn_id > 0)
                   {
                       spawnInfoList.Add(f3InfoId);
                   }

                   if (f4InfoId.spawn_id > 0)
                   {
                       spawnInfoList.Add(f4InfoId);
                   }
                }
            }
        }

        return spawnInfoList;
    }

    /// <summary>
    /// Resolves a spawn ID to its Player_TPlayer_ID through the spawn table, casting the ulong to
    /// uint for the lookup. An unknown spawn returns the default entry with spawn_id 0, which
    /// GetAllSpawnInfoId filters out. spawn_type is Minion for every result.
    /// </summary>
    private SpawnInfoId _GetSpawnID(ulong spawnId)
    {
        SpawnInfoId infoId;
        infoId = new SpawnInfoId();
        infoId.spawn_type = SpawnTypeEnum.Minion;
        infoId.spawn_id   = 0;

        MasterData.MasterSpawnInfo spawnInfo = Singleton<CSVManager>.Instance.spawnTable.GetInfo((uint)spawnId);

        if (spawnInfo != null)
        {
            infoId.spawn_id = (int)spawnInfo.Player_TPlayer_ID;
        }

        return infoId;
    }
}
