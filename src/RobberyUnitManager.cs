/*
 * Keeps mercenary players waiting in a ready map keyed by player id and spawns them on request.
 * Spawn activates the player, places it on track zone F_09, moves it to F_03 over moveTime
 * seconds, sets it to the WAVE state and adds it to the spawned list. IsDieAllSpawnPlayer reports
 * whether every spawned player is dead.
 */
using MAFIA;
using MafiaDebug;
using MafiaPacket;
using System.Collections.Generic;
using UnityEngine;

public class RobberyUnitManager
{
    Player goldTruck;
    Dictionary<int, Player> readyMercenary = new Dictionary<int, Player>();
    List<Player> spawnMercenary = new List<Player>();

    /// <summary>
    /// Seconds the runner takes to go from F_09 to F_03 in Spawn.
    /// </summary>
    public float moveTime = 4;

    /// <summary>
    /// Returns true for an empty spawned list, since no spawned player is then alive.
    /// </summary>
    public bool IsDieAllSpawnPlayer()
    {
        for (int i = 0; i < spawnMercenary.Count; i++)
        {
            if (spawnMercenary[i].state.GetState() != STATE_PAYER.DIE)
            {
                return false;
            }
        }

        return true;
    }

    public void AddReadyQue(Player player)
    {
        // Dictionary.Add throws on a duplicate key, so each player id may be queued only once.
        readyMercenary.Add(player.playerInfo.playerData.player_id, player);
    }

    public void Spawn(int mercenaryId)
    {
        // An unknown id is ignored.
        if (!readyMercenary.ContainsKey(mercenaryId))
        {
            return;
        }
        
        // The player is not removed from the ready map, so a second Spawn with the same id repeats
        // these steps and adds it to the spawned list again.
        Player player = readyMercenary[mercenaryId];
        player.gameObject.SetActive(true);

        player.tracker.runner.SetTrackPosition(TRACK_POSITION_ZONE.F_09);
        player.tracker.runner.MoveToTrackPosition(TRACK_POSITION_ZONE.F_03, moveTime);
        player.state.NextState(STATE_PAYER.WAVE);
        player.UIController.ActivateUIAll(true);

        spawnMercenary.Add(player);
    }

    public void SetGoldTruckPos(TRACK_POSITION_ZONE posType)
    {
    }

    public void CreateTruck()
    {
    }

    public void CreateFriendly()
    {
    }

    public void ReadyMercenary()
    {
    }
}
