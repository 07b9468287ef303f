/*
 * Runs a PVE table battle from spawn, wave and loading data passed directly to
 * Res_BS_PVE_StartLoad, which fixes the player and host ids, stores the data, prepares context and
 * wave players and starts loading. The BattleStart handler, subscribed only while enabled, keeps
 * the start parameters and starts the battle.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

public class NetController_PVE_LocalTest : NetController_PVE_Base
{
    BattleSceneManager_PVE_LocalTest OwnerLocalTestManager;

    public NetController_PVE_LocalTest()
    {
    }

    void OnEnable()
    {
        BattleServerClient.Instance.S2CStub.BattleStart     += Res_BS_BattleStart;
    }

    void OnDisable()
    {
        BattleServerClient.Instance.S2CStub.BattleStart     -= Res_BS_BattleStart;
    }





    public bool Res_BS_PVE_StartLoad(PlayerSpawnInfos spawninfo, WaveInfo wave_info, LoadingInfo loading_info)
    {
        // The cast yields null when the owner manager is not a local-test manager.
        OwnerLocalTestManager = OwnerManager as BattleSceneManager_PVE_LocalTest;

        battleType = BattleType.PVE_TableBattle;


        // Player id 1 and host id 0 are fixed here instead of being taken from a server message.
        NetworkRsvDataHolder.Instance.battleUserPlayerId        = 1;
        NetworkRsvDataHolder.Instance.battleHostUserId          = 0;



        NetworkRsvDataHolder.Instance.spawnInfos_New            = spawninfo;
        NetworkRsvDataHolder.Instance.waveInfos_New             = wave_info;

        OwnerManager.loadingInfo								= loading_info;

        _SetMapInfo();


        // Context players are prepared before wave players, and both before loading starts with
        // the map info set above.
        _PrepareContextPlayers();

        _PrepareWaveInfoPlayer();

        CEO.Instance.StartLoading(loading_info.start_point, OwnerManager.mapInfo);     


   
    

        return true;
    }


    public override void Req_BS_Ready()
    {
        base.Req_BS_Ready();

        // The base ready step runs before the PVE ready packet is sent.
        BattleServerClient.Instance.sendPacketHandler.SendPVEReady();

    }

    public bool Res_BS_BattleStart(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
    {
      
        // Start parameters are stored before BattleStart so they are already in place when the
        // battle begins.
        OwnerManager.battle_start_param                     = battle_start_param;

        CEO.Instance.BattleStart();

        return true;
    }
}
