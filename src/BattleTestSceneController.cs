/*
 * Sets up a local test battle from inspector values. Start points the asset bundle controller at
 * the CDN download URL and begins loading bundle version info. StartBattle builds spawn data for
 * the controlled player and the friendly and enemy units. It then opens a PVE_Local_Test battle
 * through GameManager's holder and passes the data to that battle's net controller through
 * Res_BS_PVE_StartLoad.
 */
using UnityEngine;
using Singleton;
using MafiaDebug;
using System.Collections.Generic;
using MafiaPacket;

//BattleTestSceneController
public class BattleTestSceneController : Singleton.Singleton<BattleTestSceneController>
{
    public int mapId;
    public ulong controllPlayerId;
    public List<ulong> friendlyPlayerId;
    public List<ulong> enemyPlayerId;

	// Use this for initialization
	void Start () {
        AssetBundleController.Instance.SetBaseURL(CDNManager.Instance.GetAssetBudleDownloadURL());
        // The loading runs as a coroutine on this component, so it stops if this object is
        // destroyed or deactivated.
        StartCoroutine(AssetBundleController.Instance.assetBundleDownloader.LoadVersionInfoData());
    }

    public void StartBattle()
    {
        // Each unit takes three consecutive ids from carId (car, shooter, driver) and one from
        // playerId. The controlled player gets car 100, shooter 101, driver 102 and player 1, and
        // the first friendly gets 103 to 105 and player 2. With two friendlies, the first enemy
        // gets 109 to 111 and player 4.
        int carId = 100;
        int playerId = 1;

        PlayerSpawnInfos infoControll = new PlayerSpawnInfos();
        {
            SpawnedContextInfo myInfo = new SpawnedContextInfo();
            myInfo.spawn_id = controllPlayerId;
            myInfo.spawn_type = SpawnTypeEnum.Minion;
            myInfo.unit_id_info = new UnitIDInfo();

            myInfo.unit_id_info.car_id = carId++;
            myInfo.unit_id_info.shooter_id = carId++;
            myInfo.unit_id_info.driver_id = carId++;
            myInfo.unit_id_info.player_id = playerId++;
            // Controlled and friendly units share team 1, and enemies are team 2.
            myInfo.unit_id_info.team_id = 1;

            infoControll.spawns_ = new List<SpawnedContextInfo>();
            infoControll.spawns_.Add(myInfo);
        }


        WaveInfo infos_ = new WaveInfo();
        {
            WaveInfo tempWaveInfo = new WaveInfo();
            tempWaveInfo.wave_index = 0;
            tempWaveInfo.spawn_count = friendlyPlayerId.Count;
            tempWaveInfo.spawns = new List<SpawnInfo>();

            for(int i = 0; i < friendlyPlayerId.Count; i++)
            {
                SpawnInfo tempInfo = new SpawnInfo();
                tempInfo.spawn_table_id = 1;
                tempInfo.spawned_context_info = new SpawnedContextInfo();
                tempInfo.spawned_context_info.spawn_id = friendlyPlayerId[i];
                tempInfo.spawned_context_info.spawn_type = SpawnTypeEnum.Minion;
                tempInfo.spawned_context_info.unit_id_info = new UnitIDInfo();
                tempInfo.spawned_context_info.unit_id_info.car_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.shooter_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.driver_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.player_id = playerId++;
                tempInfo.spawned_context_info.unit_id_info.team_id = 1;
                
                // Friendly and enemy spawns go into the same wave list, friendlies first.
                infos_.spawns.Add(tempInfo);
            }

            infos_.wave_index = 0;
            // infos_.spawn_count counts both the friendly and the enemy spawns added to infos_.spawns.
            infos_.spawn_count = friendlyPlayerId.Count + enemyPlayerId.Count;

            for (int i = 0; i < enemyPlayerId.Count; i++)
            {
                SpawnInfo tempInfo = new SpawnInfo();
                tempInfo.spawn_table_id = 1;
                tempInfo.spawned_context_info = new SpawnedContextInfo();
                tempInfo.spawned_context_info.spawn_id = enemyPlayerId[i];
                tempInfo.spawned_context_info.spawn_type = SpawnTypeEnum.Minion;
                tempInfo.spawned_context_info.unit_id_info = new UnitIDInfo();
                tempInfo.spawned_context_info.unit_id_info.car_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.shooter_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.driver_id = carId++;
                tempInfo.spawned_context_info.unit_id_info.player_id = playerId++;
                tempInfo.spawned_context_info.unit_id_info.team_id = 2;
                
                infos_.spawns.Add(tempInfo);
            }
        }


        LoadingInfo info = new LoadingInfo();
        {
            info.battle_map_id = (int)mapId;
            info.start_point = 0;
        }

        int testVal = 10;

        PVE_LocalTest_BattleInfo battleinfo = new PVE_LocalTest_BattleInfo();
        {
            battleinfo.PVEBattleType = (BattleType)testVal;
            // The ulong id is narrowed to uint; in the default unchecked context only its low 32
            // bits survive.
            battleinfo.userPlayerTableId = (uint)controllPlayerId;
            battleinfo.enemyPlayerId = enemyPlayerId;
        }

        // OpenBattle must come first, because GameSceneNetCtrl reads the manager it creates; any
        // previous battle is also cleared here.
        GameManager.Instance.battleSceneManagerHolder.OpenBattle(BattleType.PVE_Local_Test, battleinfo);
        // The as cast yields null if the opened battle's net controller is not the local test
        // type.
        NetController_PVE_LocalTest testBattle = GameManager.Instance.battleSceneManagerHolder.GameSceneNetCtrl as NetController_PVE_LocalTest;
        testBattle.Res_BS_PVE_StartLoad(infoControll, infos_, info);
    }
}
